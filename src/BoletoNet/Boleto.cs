/*
 * Holds one collection title for a bank's validation and formatting: the beneficiary, the dates,
 * the amounts and the barcode object those steps fill.
 */
using System;

namespace BoletoNet
{
    /// <summary>
    /// Um título de cobrança. ValidaBoleto do banco preenche CodigoBarra.
    /// </summary>
    public class Boleto
    {
        #region Propriedades

        public Cedente Cedente { get; set; }
        public Sacado Sacado { get; set; }
        /// <summary>
        /// Get-only and created with the boleto, so it is never null; callers fill its members
        /// instead of replacing it.
        /// </summary>
        public CodigoBarra CodigoBarra { get; } = new CodigoBarra();
        public IEspecieDocumento EspecieDocumento { get; set; }

        public string Carteira { get; set; }
        public string NossoNumero { get; set; }
        public string NumeroDocumento { get; set; }
        public string Aceite { get; set; }
        /// <summary>
        /// Código da moeda; 9 é o Real, como em Pagamento.
        /// </summary>
        public int Moeda { get; set; } = 9;

        /// <summary>
        /// FatorVencimento uses only the date part of this value.
        /// </summary>
        public DateTime DataVencimento { get; set; }
        public DateTime DataDocumento { get; set; }
        public DateTime DataProcessamento { get; set; }
        public DateTime DataJurosMora { get; set; }
        public DateTime DataMulta { get; set; }

        public decimal ValorBoleto { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal JurosMora { get; set; }
        public decimal PercMulta { get; set; }
        public decimal IOF { get; set; }
        public decimal Abatimento { get; set; }
        public int DiasProtesto { get; set; }

        #endregion Propriedades
    }
}
