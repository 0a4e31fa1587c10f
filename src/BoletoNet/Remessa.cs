/*
 * Empty class with no members, so instances carry no state.
 */
namespace BoletoNet
{
    public class Remessa
    {
    }
}
