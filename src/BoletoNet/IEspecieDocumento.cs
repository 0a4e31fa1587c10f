/*
 * Requires only a read-write integer Codigo, which EspecieDocumento sets from an enum value.
 */
namespace BoletoNet
{
    public interface IEspecieDocumento
    {
        int Codigo { get; set; }
    }
}
