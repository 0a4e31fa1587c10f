using System;
using BoletoNet;

namespace Exemplo
{
    /// <summary>
    /// Emite um boleto do banco 085 e mostra seu código de barras e sua linha digitável.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var cedente = new Cedente(new ContaBancaria("0101", "1234567") { DigitoConta = "8" })
            {
                Nome = "Empresa Exemplo",
                CPFCNPJ = "12345678000195",
                Convenio = 123456
            };
            var boleto = new Boleto
            {
                Cedente = cedente,
                Carteira = "1",
                NossoNumero = "12345678000000123",
                DataVencimento = new DateTime(2025, 3, 10),
                ValorBoleto = 150.75m
            };

            IBanco banco = new Banco(85);
            banco.ValidaBoleto(boleto);

            Console.WriteLine("Código de barras: " + boleto.CodigoBarra.Codigo);
            Console.WriteLine("Linha digitável:  " + boleto.CodigoBarra.LinhaDigitavel);
        }
    }
}
