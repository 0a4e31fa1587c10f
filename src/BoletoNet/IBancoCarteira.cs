/*
 * Empty marker interface that declares no members for implementers to supply.
 */
namespace BoletoNet
{
    public interface IBancoCarteira
    {
    }
}
