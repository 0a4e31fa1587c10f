/*
 * Selects between the two CNAB layouts, with 240- and 400-character lines.
 */
namespace BoletoNet
{
    public enum TipoArquivo
    {
        CNAB240,
        CNAB400
    }
}
