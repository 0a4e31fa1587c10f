/*
 * Sicoob carteira codes with explicit values, where numbering jumps from 4 to 7.
 */
namespace BoletoNet
{
  public enum EnumCarteiras_Sicoob
  {
    CobrancaSimples = 1,

    CobrancaVinculada = 2,

    CobrancaCaucionada = 3,

    CobrancaDescontada = 4,

    CobrançaDiretaEspecialCarteira17 = 7
  }
}
