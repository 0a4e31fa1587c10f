/*
 * Plain holder for the parts of a postal address, kept as unchecked, unformatted strings.
 */
namespace BoletoNet
{
    public class Endereco
    {
        public string End { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string CEP { get; set; }
        public string UF { get; set; }
    }
}
