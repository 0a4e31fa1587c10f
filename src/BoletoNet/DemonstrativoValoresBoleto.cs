/*
 * Declares an empty class that nests another empty class; neither has members.
 */
namespace BoletoNet
{
    public class DemonstrativoValoresBoleto
    {
        public class GrupoDemonstrativo
        {
        }
    }
}
