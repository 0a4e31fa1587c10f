/*
 * Online boleto status with Description texts. Zero, the default value, means Cancelado.
 */
using System.ComponentModel;

namespace BoletoNet
{
  public enum SituacaoBoletoOnline
  {
    [Description("Cancelado")]
    Cancelado = 0,

    [Description("Pendente")]
    Pendente = 1,

    [Description("Vencido")]
    Vencido = 2,

    [Description("Pago")]
    Pago = 3
  }
}
