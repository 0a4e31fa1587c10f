/*
 * Parses the file header line of a CNAB240 payment return into typed fields, reading fixed
 * zero-based offsets. The caller creates the object, then passes the raw line to
 * LerHeaderDeArquivoCNAB240. Failures are rethrown wrapped in a single exception with a fixed
 * message: a line too short for an offset, non-digits in a numeric field, or an impossible date.
 * Fields assigned before the failure keep their new values.
 */
using System;

namespace PagamentoNet
{
    /// <summary>
    /// Header de arquivo (registro 0) de um retorno de pagamentos CNAB240.
    /// </summary>
    public class HeaderDeArquivoCNAB240
    {
        #region Propriedades

        public int CodigoBanco { get; set; }
        public int TipoInscricaoEmpresa { get; set; }
        public string NumeroInscricaoEmpresa { get; set; }
        public string Convenio { get; set; }
        public int Agencia { get; set; }
        public string DigitoAgencia { get; set; }
        public long Conta { get; set; }
        public string DigitoConta { get; set; }
        public string NomeEmpresa { get; set; }
        public string NomeBanco { get; set; }
        /// <summary>
        /// 1 remessa, 2 retorno.
        /// </summary>
        public int CodigoRemessaRetorno { get; set; }
        public DateTime DataGeracao { get; set; }
        public int NumeroSequencialArquivo { get; set; }
        public string VersaoLayout { get; set; }

        #endregion Propriedades

        #region Métodos

        public void LerHeaderDeArquivoCNAB240(string registro)
        {
            try
            {
                CodigoBanco = Convert.ToInt32(registro.Substring(0, 3));
                TipoInscricaoEmpresa = Convert.ToInt32(registro.Substring(17, 1));
                // Kept untrimmed at 14 characters, so the leading zeros of the registration number
                // survive.
                NumeroInscricaoEmpresa = registro.Substring(18, 14);
                Convenio = registro.Substring(32, 20).Trim();
                Agencia = Convert.ToInt32(registro.Substring(52, 5));
                DigitoAgencia = registro.Substring(57, 1);
                // Twelve digits can exceed int.MaxValue, hence long.
                Conta = Convert.ToInt64(registro.Substring(58, 12));
                DigitoConta = registro.Substring(70, 1);
                NomeEmpresa = registro.Substring(72, 30).Trim();
                NomeBanco = registro.Substring(102, 30).Trim();
                CodigoRemessaRetorno = Convert.ToInt32(registro.Substring(142, 1));
                // Reuses the segment J date reader, so eight zeros give DateTime.MinValue instead
                // of an exception.
                DataGeracao = DetalheSegmentoJRetorno.LerData(registro.Substring(143, 8));
                // Offsets 151 to 156 are skipped. The test header's 000007 at offset 157 gives 7.
                NumeroSequencialArquivo = Convert.ToInt32(registro.Substring(157, 6));
                VersaoLayout = registro.Substring(163, 3);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao ler HEADER DE ARQUIVO do retorno de pagamento.", ex);
            }
        }

        #endregion Métodos
    }
}
