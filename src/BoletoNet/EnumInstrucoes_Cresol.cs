/*
 * Cresol instruction codes. The N-day instructions carry no day count, which must be held
 * elsewhere.
 */
namespace BoletoNet
{
  public enum EnumInstrucoes_Cresol
  {
    Protestar = 9,

    NaoProtestar = 10,

    ProtestoFinsFalimentares = 42,

    ProtestarAposNDiasCorridos = 81,

    ProtestarAposNDiasUteis = 82,

    NaoReceberAposNDias = 91,

    DevolverAposNDias = 92
  }
}
