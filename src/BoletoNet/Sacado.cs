namespace BoletoNet
{
    /// <summary>
    /// Pagador do boleto.
    /// </summary>
    public class Sacado
    {
        public string CPFCNPJ { get; set; }
        public string Nome { get; set; }
        public Endereco Endereco { get; set; }
    }
}
