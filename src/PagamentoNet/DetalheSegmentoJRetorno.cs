using System;
using System.Globalization;

namespace PagamentoNet
{
    /// <summary>
    /// Segmento J (pagamento de título) de um retorno de pagamentos CNAB240.
    /// </summary>
    public class DetalheSegmentoJRetorno
    {
        #region Propriedades

        public int CodigoMovimento { get; set; }
        public string CodigoBarras { get; set; }
        public string NomeCedente { get; set; }
        public DateTime DataVencimento { get; set; }
        public decimal ValorTitulo { get; set; }
        public decimal ValorDescontoAbatimento { get; set; }
        public decimal ValorJurosMulta { get; set; }
        public DateTime DataPagamento { get; set; }
        public decimal ValorPagamento { get; set; }
        public string NumeroDocumentoEmpresa { get; set; }
        public string NossoNumero { get; set; }
        /// <summary>
        /// Códigos de ocorrência do banco, colunas 231 a 240.
        /// </summary>
        public string CodigoOcorrencia { get; set; }

        #endregion Propriedades

        #region Métodos

        public void LerDetalheSegmentoJRetorno(string registro)
        {
            try
            {
                // A J-52 line also has "J" in column 14; it holds the parties, not the bill.
                if (registro.Substring(17, 2) == "52")
                    return;

                CodigoMovimento = Convert.ToInt32(registro.Substring(14, 1));
                CodigoBarras = registro.Substring(17, 44);
                NomeCedente = registro.Substring(61, 30).Trim();
                DataVencimento = LerData(registro.Substring(91, 8));
                // Amounts carry two implied decimals.
                ValorTitulo = Convert.ToDecimal(registro.Substring(99, 15)) / 100;
                ValorDescontoAbatimento = Convert.ToDecimal(registro.Substring(114, 15)) / 100;
                ValorJurosMulta = Convert.ToDecimal(registro.Substring(129, 15)) / 100;
                DataPagamento = LerData(registro.Substring(144, 8));
                ValorPagamento = Convert.ToDecimal(registro.Substring(152, 15)) / 100;
                NumeroDocumentoEmpresa = registro.Substring(182, 20).Trim();
                NossoNumero = registro.Substring(202, 20).Trim();
                CodigoOcorrencia = registro.Substring(230, 10).Trim();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao ler SEGMENTO J do retorno de pagamento.", ex);
            }
        }

        /// <summary>
        /// Data DDMMAAAA; uma data toda em zeros fica DateTime.MinValue.
        /// </summary>
        internal static DateTime LerData(string data)
        {
            return data == "00000000" ? DateTime.MinValue : DateTime.ParseExact(data, "ddMMyyyy", CultureInfo.InvariantCulture);
        }

        #endregion Métodos
    }
}
