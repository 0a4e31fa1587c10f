namespace BoletoNet
{
    /// <summary>
    /// Código de barras (44 dígitos) e linha digitável (47 dígitos, com a máscara) de um título.
    /// </summary>
    public class CodigoBarra
    {
        public string Codigo { get; set; }
        public string LinhaDigitavel { get; set; }
    }
}
