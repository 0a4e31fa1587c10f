namespace BoletoNet
{
    /// <summary>
    /// Beneficiário do boleto, ou empresa pagadora de um arquivo de pagamentos.
    /// </summary>
    public class Cedente
    {
        #region Construtores

        public Cedente()
        {
        }

        public Cedente(ContaBancaria contaBancaria)
        {
            ContaBancaria = contaBancaria;
        }

        #endregion Construtores

        #region Propriedades

        public string CPFCNPJ { get; set; }
        public string Nome { get; set; }
        public long Convenio { get; set; }
        public ContaBancaria ContaBancaria { get; set; }

        #endregion Propriedades
    }
}
