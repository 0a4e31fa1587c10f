/*
 * Holds the fields of one T-segment line of a CNAB240 collection return. The constructor stores
 * only the raw line. Every other property has a plain setter, so the code that parses the line
 * fills them after construction; IBanco.LerDetalheSegmentoTRetornoCNAB240 is declared to return
 * this type. Nothing here checks or links the values.
 */
using System;

namespace BoletoNet
{
    /// <summary>
    /// Segmento T de um retorno CNAB240: identificação e valor do título.
    /// </summary>
    public class DetalheSegmentoTRetornoCNAB240
    {
        public DetalheSegmentoTRetornoCNAB240(string registro)
        {
            Registro = registro;
        }

        #region Propriedades

        /// <summary>
        /// Only the constructor sets Registro, so the raw line stays the one the object was built
        /// from, even if the parsed fields are changed later.
        /// </summary>
        public string Registro { get; private set; }

        public int CodigoBanco { get; set; }
        public int idCodigoMovimento { get; set; }
        public OcorrenciaRetornoBoleto EnumOcorrenciaRetorno { get; set; }
        public string DescricaoOcorrencia { get; set; }
        public int Agencia { get; set; }
        public string DigitoAgencia { get; set; }
        public long Conta { get; set; }
        public string DigitoConta { get; set; }
        public int DACAgenciaConta { get; set; }
        public string NossoNumero { get; set; }
        public int CodigoCarteira { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime DataVencimento { get; set; }
        public decimal ValorTitulo { get; set; }
        public string IdentificacaoTituloEmpresa { get; set; }
        public int TipoInscricao { get; set; }
        public string NumeroInscricao { get; set; }
        public string NomeSacado { get; set; }
        public decimal ValorTarifas { get; set; }
        public int CodigoRejeicao { get; set; }

        #endregion Propriedades
    }
}
