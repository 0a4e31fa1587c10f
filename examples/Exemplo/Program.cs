using System;
using System.IO;
using BoletoNet;
using PagamentoNet;

namespace Exemplo
{
    /// <summary>
    /// Emite um boleto do banco 085, mostra seu código de barras e sua linha digitável, e o paga
    /// numa remessa de pagamentos CNAB240 gravada no arquivo dado na linha de comando.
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

            // O cliente paga o boleto: um pagamento de título (segmento J) com a linha digitável.
            var pagador = new Cedente(new ContaBancaria("0202", "7654321") { DigitoConta = "0" })
            {
                Nome = "Cliente Pagador",
                CPFCNPJ = "98765432000110"
            };
            var pagamento = new Pagamento(boleto.ValorBoleto, boleto.NossoNumero, cedente, boleto.CodigoBarra.LinhaDigitavel, boleto.DataVencimento, DateTime.Today)
            {
                Segmento = "J",
                NumeroDocumento = "PAG1"
            };

            var remessa = new PagamentoArquivoRemessa(TipoArquivo.CNAB240);
            int linhas = 0;
            remessa.LinhaDeArquivoGerada += (sender, e) => linhas++;
            using (var arquivo = File.Create(args[0]))
                remessa.GerarArquivoRemessaPagamento("654321", banco, pagador, new Pagamentos { pagamento }, arquivo, 1);

            Console.WriteLine("Remessa de pagamento: " + args[0] + ", " + linhas + " linhas");
        }
    }
}
