/*
 * Safra document species codes, where 99 stands for Outros.
 */
namespace BoletoNet
{
  public enum EnumEspecieDocumento_Safra
  {
    Cheque = 1,

    DuplicataMercantil = 2,

    NotaPromissoria = 12,

    Outros = 99
  }
}
