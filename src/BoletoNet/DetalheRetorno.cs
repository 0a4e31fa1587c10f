/*
 * Carries the fields of one title read from a bank's retorno file, together with the raw record
 * they came from.
 */
using System;

namespace BoletoNet
{
    /// <summary>
    /// Os dados de um título lidos de um arquivo de retorno; no CNAB240, dos segmentos T e U.
    /// </summary>
    public class DetalheRetorno
    {
        public DetalheRetorno(string registro)
        {
            Registro = registro;
        }

        #region Propriedades

        /// <summary>
        /// Only the constructor sets Registro, so the raw line stays the one the other fields were
        /// filled from.
        /// </summary>
        public string Registro { get; private set; }

        public int CodigoBanco { get; set; }
        public int AgenciaCobradora { get; set; }
        public int Conta { get; set; }
        public string Carteira { get; set; }
        public int CodigoInscricao { get; set; }
        public string NumeroInscricao { get; set; }
        public string NossoNumero { get; set; }
        public string NumeroDocumento { get; set; }
        public string IdentificacaoTitulo { get; set; }

        public int CodigoOcorrencia { get; set; }
        /// <summary>
        /// A separate enum field kept beside the numeric CodigoOcorrencia; nothing in this class
        /// keeps the two in step.
        /// </summary>
        public OcorrenciaRetornoBoleto EnumOcorrenciaRetorno { get; set; }
        public string DescricaoOcorrencia { get; set; }

        public DateTime DataVencimento { get; set; }
        public DateTime DataOcorrencia { get; set; }
        public DateTime DataCredito { get; set; }

        public decimal ValorTitulo { get; set; }
        public decimal ValorPago { get; set; }
        public decimal Descontos { get; set; }
        public decimal ValorAbatimento { get; set; }
        public decimal JurosMora { get; set; }
        public decimal ValorMulta { get; set; }
        public decimal OutrasDespesas { get; set; }

        #endregion Propriedades
    }
}
