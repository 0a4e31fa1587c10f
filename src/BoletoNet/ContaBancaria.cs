/*
 * Agency and account of a party, each with its own check digit; the two-argument constructor
 * leaves both digits null until they are assigned.
 */
namespace BoletoNet
{
    public class ContaBancaria
    {
        #region Construtores

        public ContaBancaria()
        {
        }

        public ContaBancaria(string agencia, string conta)
        {
            Agencia = agencia;
            Conta = conta;
        }

        #endregion Construtores

        #region Propriedades

        public string Agencia { get; set; }
        public string DigitoAgencia { get; set; }
        public string Conta { get; set; }
        public string DigitoConta { get; set; }

        #endregion Propriedades
    }
}
