/*
 * Cresol document species codes with explicit, non-contiguous values. Casting any unlisted integer
 * gives an unnamed value.
 */
namespace BoletoNet
{
  public enum EnumEspecieDocumento_Cresol
  {
    Cheque = 1,

    DuplicataMercantil = 2,

    DuplicataServico = 4,

    DuplicataRural = 6,

    LetraCambio = 7,

    NotaPromissoria = 12,

    Recibo = 17,

    NotaDebito = 19,

    Warrant = 26,

    BoletoProposta = 32,

    Outros = 99
  }
}
