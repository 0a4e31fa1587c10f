/*
 * Ailos document species codes, defining only the values 2 and 4.
 */
namespace BoletoNet
{
  public enum EnumEspecieDocumento_Ailos
  {
    DuplicataMercantil = 2,
    DuplicataServico = 4
  }
}
