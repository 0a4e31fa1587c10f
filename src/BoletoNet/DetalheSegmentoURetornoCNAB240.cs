/*
 * Holds the paid amounts and dates of one U-segment line of a CNAB240 collection return. As with
 * the T segment, the constructor keeps only the raw line and the values are set afterwards by
 * whoever parses it, such as an IBanco.LerDetalheSegmentoURetornoCNAB240 implementation.
 */
using System;

namespace BoletoNet
{
    /// <summary>
    /// Segmento U de um retorno CNAB240: valores pagos e datas.
    /// </summary>
    public class DetalheSegmentoURetornoCNAB240
    {
        public DetalheSegmentoURetornoCNAB240(string registro)
        {
            Registro = registro;
        }

        #region Propriedades

        /// <summary>
        /// The private setter means the raw line can't be replaced after construction.
        /// </summary>
        public string Registro { get; private set; }

        public decimal JurosMultaEncargos { get; set; }
        public decimal ValorDescontoConcedido { get; set; }
        public decimal ValorAbatimentoConcedido { get; set; }
        public decimal ValorIOFRecolhido { get; set; }
        public decimal ValorPagoPeloSacado { get; set; }
        public decimal ValorLiquidoASerCreditado { get; set; }
        public decimal ValorOutrasDespesas { get; set; }
        public decimal ValorOutrosCreditos { get; set; }
        public DateTime DataOcorrencia { get; set; }
        public DateTime DataCredito { get; set; }
        public string CodigoOcorrenciaSacado { get; set; }

        #endregion Propriedades
    }
}
