/*
 * Tests the CNAB240 payment remittance writer for bank 85. Helpers build the paying company,
 * credit-to-account payments (segment A) and bill payments (segment J, taken from a digitable
 * line). Gerar writes the file to memory and splits it into lines. The tests check line count and
 * width, the record type at offset 7 and batch numbers. They also check fields at fixed zero-based
 * offsets, the events raised for each line, and a validation message that names each bad payment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BoletoNet;
using PagamentoNet;
using Xunit;

namespace BoletoNet.Tests
{
    public class PagamentoRemessaTests
    {
        /// <summary>
        /// This is the digitable line the boleto test expects. The J line's bar code can therefore
        /// be checked against that test's bar code.
        /// </summary>
        private const string LinhaDigitavel085 = "08591.23457 61234.567800 00000.123018 1 10160000015075";

        private static Cedente Empresa()
        {
            return new Cedente(new ContaBancaria("0101", "1234567") { DigitoAgencia = "2", DigitoConta = "8" })
            {
                Nome = "Empresa Pagadora",
                CPFCNPJ = "12345678000195"
            };
        }

        /// <summary>
        /// The favored bank code drives the batch. The same bank, 085, gives 01 at header offset
        /// 11, and 341 gives 41.
        /// </summary>
        private static Pagamento PagamentoA(IBanco banco, string documento, decimal valor, string bancoFavorecido)
        {
            return new Pagamento
            {
                Banco = banco,
                Segmento = "A",
                NumeroDocumento = documento,
                ValorPagamento = valor,
                DataPagamento = new DateTime(2025, 3, 10),
                Cedente = new Cedente { Nome = "Fornecedor", CPFCNPJ = "11122233344" },
                Favorecido = new Favorecido("11122233344", "Fornecedor", "0303", "4", "55555", "6") { CodigoBanco = bancoFavorecido }
            };
        }

        private static Pagamento PagamentoJ(IBanco banco, string linhaDigitavel)
        {
            var beneficiario = new Cedente { Nome = "Empresa Exemplo", CPFCNPJ = "98765432000110" };
            return new Pagamento(150.75m, "12345678000000123", beneficiario, linhaDigitavel, new DateTime(2025, 3, 10), new DateTime(2025, 3, 10))
            {
                Banco = banco,
                Segmento = "J",
                NumeroDocumento = "BOLETO1"
            };
        }

        /// <summary>
        /// Decodes as Latin-1 and splits on LF, dropping empty entries. If the writer ended lines
        /// with CR LF, each line would keep a trailing CR and the 240-length checks would fail.
        /// </summary>
        private static string[] Gerar(IArquivoRemessaPagamento remessa, IBanco banco, Pagamentos pagamentos)
        {
            var arquivo = new MemoryStream();
            remessa.GerarArquivoRemessaPagamento("654321", banco, Empresa(), pagamentos, arquivo, 3);
            return Encoding.Latin1.GetString(arquivo.ToArray()).Split('\n', StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void Remessa_de_dois_creditos_em_conta_gera_seis_linhas_e_seis_eventos()
        {
            IBanco banco = new Banco(85);
            var pagamentos = new Pagamentos { PagamentoA(banco, "PAG1", 100m, "085"), PagamentoA(banco, "PAG2", 50.25m, "085") };
            var remessa = new PagamentoArquivoRemessa(TipoArquivo.CNAB240);
            var eventos = new List<(object Sender, PagamentoLinhaDeArquivoGeradaArgs Args)>();
            remessa.LinhaDeArquivoGerada += (sender, e) => eventos.Add((sender, e));

            string mensagem;
            Assert.True(remessa.ValidarArquivoRemessaPagamento("654321", banco, Empresa(), pagamentos, 3, out mensagem));
            Assert.Equal(string.Empty, mensagem);
            string[] linhas = Gerar(remessa, banco, pagamentos);

            Assert.Equal(6, linhas.Length);
            Assert.All(linhas, linha => Assert.Equal(240, linha.Length));
            // Offset 7 holds the record type: 0 for the file header, 1 for the batch header, 3 for
            // details, 5 for the batch trailer and 9 for the file trailer.
            Assert.Equal("013359", string.Concat(linhas.Select(linha => linha[7])));
            Assert.Equal("0850000", linhas[0].Substring(0, 7));
            Assert.All(linhas.Skip(1).Take(4), linha => Assert.Equal("0850001", linha.Substring(0, 7)));
            Assert.Equal("01", linhas[1].Substring(11, 2));
            // After sequence 00001 and segment A come 0, 00, then 000 at offsets 17 to 19 and the
            // favored bank 085 at 20 to 22. The second test gets 018 there for bank 341.
            Assert.Equal("00001A000000085", linhas[2].Substring(8, 15));
            Assert.Equal("00002A", linhas[3].Substring(8, 6));
            Assert.Equal("10032025BRL", linhas[2].Substring(93, 11));
            // 100 becomes 000000000010000: 15 digits with two implied decimals.
            Assert.Equal("000000000010000", linhas[2].Substring(119, 15));
            // The batch has 4 records (header, two A lines, trailer) and sums 100 + 50.25 =
            // 150.25, written as 18 digits.
            Assert.Equal("000004000000000000015025", linhas[4].Substring(17, 24));
            // The file has one batch and six records, counting both of its own header and trailer.
            Assert.Equal("000001000006", linhas[5].Substring(17, 12));

            Assert.Equal(new[] { EnumTipodeLinha.HeaderDeArquivo, EnumTipodeLinha.HeaderDeLote, EnumTipodeLinha.DetalheSegmentoA,
                                 EnumTipodeLinha.DetalheSegmentoA, EnumTipodeLinha.TraillerDeLote, EnumTipodeLinha.TraillerDeArquivo },
                         eventos.Select(evento => evento.Args.TipoLinha));
            Assert.All(eventos, evento => Assert.Same(remessa, evento.Sender));
            Assert.Equal(linhas, eventos.Select(evento => evento.Args.Linha));
            // Event 3 is the second A line, so it carries the second payment object itself.
            Assert.Same(pagamentos[1], eventos[3].Args.Pagamento);
        }

        [Fact]
        public void Pagamento_de_titulo_abre_outro_lote_e_monta_o_codigo_de_barras_da_linha_digitavel()
        {
            IBanco banco = new Banco(85);
            var pagamentos = new Pagamentos { PagamentoA(banco, "PAG1", 100m, "341"), PagamentoJ(banco, LinhaDigitavel085) };

            string[] linhas = Gerar(new PagamentoArquivoRemessa(TipoArquivo.CNAB240), banco, pagamentos);

            Assert.Equal(9, linhas.Length);
            Assert.All(linhas, linha => Assert.Equal(240, linha.Length));
            // The A payment closes batch 1 and the J payment opens batch 2, giving 0 1 3 5 1 3 3 5
            // 9.
            Assert.Equal("013513359", string.Concat(linhas.Select(linha => linha[7])));
            // A TED to bank 341, then a bill of this bank in batch 2.
            Assert.Equal("41", linhas[1].Substring(11, 2));
            Assert.Equal("018341", linhas[2].Substring(17, 6));
            Assert.Equal("000003000000000000010000", linhas[3].Substring(17, 24));
            Assert.Equal("0002", linhas[4].Substring(3, 4));
            // Batch 2 shows the same-bank bill code 30 at the offset where the A batches had 01 or
            // 41.
            Assert.Equal("30", linhas[4].Substring(11, 2));

            Assert.Equal("00001J", linhas[5].Substring(8, 6));
            // The bar code rebuilt from the digitable line equals the bar code that the boleto
            // test expects. The amount 150.75 is written at offset 152.
            Assert.Equal("08591101600000150751234561234567800000012301", linhas[5].Substring(17, 44));
            Assert.Equal("000000000015075", linhas[5].Substring(152, 15));

            // The J-52 line restarts nothing: it is record 00002 of the batch, with 52 at offset
            // 17. The return reader tests that same offset to skip it.
            Assert.Equal("00002J 0052", linhas[6].Substring(8, 11));
            Assert.Equal("2012345678000195Empresa Pagadora", linhas[6].Substring(19, 32));
            Assert.Equal("2098765432000110Empresa Exemplo", linhas[6].Substring(75, 31));
            // Batch 2 counts header, J, J-52 and trailer as 4 records, and its total is only the
            // bill's 150.75.
            Assert.Equal("000004000000000000015075", linhas[7].Substring(17, 24));
            Assert.Equal("000002000009", linhas[8].Substring(17, 12));
        }

        [Fact]
        public void Validacao_nomeia_o_pagamento_sem_linha_digitavel_e_o_sem_data_de_pagamento()
        {
            IBanco banco = new Banco(85);
            var semData = PagamentoA(banco, "PAG2", 10m, "085");
            semData.DataPagamento = DateTime.MinValue;
            // O pagamento J ainda não tem Banco: quem gera o arquivo é que o atribui.
            var pagamentos = new Pagamentos { PagamentoJ(null, ""), semData };

            string mensagem;
            bool valida = new PagamentoArquivoRemessa(TipoArquivo.CNAB240).ValidarArquivoRemessaPagamento("654321", banco, Empresa(), pagamentos, 3, out mensagem);

            Assert.False(valida);
            // Both failures appear in one message, each named by 1-based position and document
            // number.
            Assert.Contains("Pagamento 1 (BOLETO1): Código de barras ou linha digitável não informado.", mensagem);
            Assert.Contains("Pagamento 2 (PAG2): Data do Pagamento inválida.", mensagem);
        }
    }
}
