/*
 * Tests the CNAB240 remessa writers and retorno readers of Banco for bank code 85. A shared
 * builder prepares a boleto with interest, fine, protest days and a payer. One test runs that
 * boleto through every writer in file order and checks line widths and fixed-position fields. Two
 * helpers build fixed-width T and U return segments, which the other tests parse together into one
 * DetalheRetorno and also one at a time. The failure tests match exact exception messages.
 */
using System;
using BoletoNet;
using Xunit;

namespace BoletoNet.Tests
{
    public class RemessaRetornoAilosTests
    {
        /// <summary>
        /// Returns a new boleto on each call, so a test can change it, as the null-name test does,
        /// without touching the others.
        /// </summary>
        private static Boleto BoletoComSacado()
        {
            var boleto = BoletoAilosTests.NovoBoleto();
            boleto.EspecieDocumento = new EspecieDocumento().DuplicataMercantil(null);
            boleto.Aceite = "N";
            boleto.DataProcessamento = new DateTime(2025, 2, 1);
            boleto.JurosMora = 0.05m;
            boleto.DataJurosMora = new DateTime(2025, 3, 11);
            boleto.PercMulta = 2m;
            boleto.DataMulta = new DateTime(2025, 3, 11);
            boleto.DiasProtesto = 5;
            boleto.Sacado = new Sacado
            {
                Nome = "José da Silva",
                CPFCNPJ = "12345678901",
                Endereco = new Endereco { End = "Rua das Flores, 10", Bairro = "Centro", Cidade = "Blumenau", CEP = "89010000", UF = "SC" }
            };
            return boleto;
        }

        [Fact]
        public void Remessa_de_um_boleto_gera_oito_linhas_de_240_colunas()
        {
            var boleto = BoletoComSacado();
            boleto.ValorBoleto = 100m;
            var cedente = boleto.Cedente;
            IBanco banco = new Banco(85);

            // The array holds the records in file order. Segments P, Q, R and S get sequence
            // numbers 1 to 4 inside the lot.
            string[] linhas =
            {
                banco.GerarHeaderRemessa("123456", cedente, TipoArquivo.CNAB240, 7, "01", "087"),
                banco.GerarHeaderLoteRemessa("123456", cedente, 7, TipoArquivo.CNAB240, "045"),
                banco.GerarDetalheSegmentoPRemessa(boleto, 1, "123456", cedente),
                banco.GerarDetalheSegmentoQRemessa(boleto, 2, TipoArquivo.CNAB240),
                banco.GerarDetalheSegmentoRRemessa(boleto, 3, TipoArquivo.CNAB240),
                banco.GerarDetalheSegmentoSRemessa(boleto, 4, TipoArquivo.CNAB240),
                banco.GerarTrailerLoteRemessa(5, 1),
                banco.GerarTrailerRemessa(6, TipoArquivo.CNAB240, boleto.ValorBoleto)
            };

            Assert.All(linhas, linha => Assert.Equal(240, linha.Length));
            // Bank code 085, lot 0000 and record type 0 mark the file header.
            Assert.Equal("08500000", linhas[0].Substring(0, 8));
            // Columns 9 to 14 hold the record sequence 00001 followed by the segment letter.
            Assert.Equal("00001P", linhas[2].Substring(8, 6));

            string p = linhas[2];
            // The 17-digit nosso número fills a 20-column field, left-aligned and padded with
            // spaces.
            Assert.Equal("12345678000000123   ", p.Substring(37, 20));
            Assert.Equal("10032025", p.Substring(77, 8));
            // 100m is written as 15 digits with two implied decimals: 100.00 becomes 10000.
            Assert.Equal("000000000010000", p.Substring(85, 15));
            Assert.Equal("1", p.Substring(117, 1));
            Assert.Equal("105", p.Substring(220, 3));

            string q = linhas[3];
            // The payer type digit 1 comes before the CPF, which is zero-padded to 15 digits. The
            // name is uppercased with its accent removed: "José da Silva" becomes "JOSE DA SILVA".
            Assert.Equal("1000012345678901JOSE DA SILVA", q.Substring(17, 29));
            Assert.Equal("89010000BLUMENAU", q.Substring(128, 16));

            string trailerLote = linhas[6];
            // The lot trailer is called with 5 yet reports 000006 records, one for each line from
            // the lot header through the lot trailer.
            Assert.Equal("000006", trailerLote.Substring(17, 6));
            Assert.Equal("000001", trailerLote.Substring(23, 6));
            // The lot total uses 17 digits with two implied decimals, so 10000 means 100.00.
            Assert.Equal("00000000000010000", trailerLote.Substring(29, 17));

            string trailerArquivo = linhas[7];
            // Lot number 9999 and record type 9 mark the file trailer.
            Assert.Equal("08599999", trailerArquivo.Substring(0, 8));
            // One lot and eight records, matching the eight lines built above.
            Assert.Equal("000001000008", trailerArquivo.Substring(17, 12));
        }

        [Fact]
        public void SegmentoQ_sem_nome_do_sacado_falha()
        {
            var boleto = BoletoComSacado();
            boleto.Sacado.Nome = null;

            // ThrowsAny accepts any exception type, so only the wrapping message is pinned.
            var erro = Assert.ThrowsAny<Exception>(() => new Banco(85).GerarDetalheSegmentoQRemessa(boleto, 2, TipoArquivo.CNAB240));
            Assert.Equal("Erro ao gerar SEGMENTO Q do arquivo de remessa.", erro.Message);
        }

        /// <summary>
        /// Bank 085, lot 0001, record type 3 and sequence 00001, shared by both return segments.
        /// </summary>
        private const string Inicio = "0850001300001";

        private static string LinhaT(string vencimento)
        {
            // The value 000000000015075 reads as 150.75 and the tariff 000000000000250 as 2.50.
            // Movement code 06 is what the test below expects to map to normal liquidation.
            // PadRight fills the columns past the built fields with blanks.
            return (Inicio + "T 06" + "001012" + "0000012345678" + " " +
                    "12345678000000123   " + "1" + "DOC123".PadRight(15) + vencimento + "000000000015075" +
                    "085" + "001012" + "TITULO 1".PadRight(25) + "09" + "1" + "000012345678901" +
                    "JOSE DA SILVA".PadRight(40) + new string('0', 10) + "000000000000250" +
                    new string('0', 10)).PadRight(240);
        }

        private static string LinhaU(string dataCredito)
        {
            // Juros 1,50; desconto e abatimento zerados; IOF 1,23; pago 152,25; líquido, outras despesas e créditos zerados.
            return (Inicio + "U 06" + "000000000000150" + new string('0', 30) + "000000000000123" + "000000000015225" + new string('0', 45) +
                    "12032025" + dataCredito + "0000").PadRight(240);
        }

        [Fact]
        public void Retorno_segmentos_T_e_U_preenchem_o_detalhe()
        {
            IBanco banco = new Banco(85);
            var detalhe = new DetalheRetorno(LinhaT("10032025"));

            // T and U are read into the same detalhe, so fields from both segments add up in one
            // object.
            banco.LerDetalheRetornoCNAB240(detalhe, LinhaT("10032025"));
            banco.LerDetalheRetornoCNAB240(detalhe, LinhaU("13032025"));

            Assert.Equal(85, detalhe.CodigoBanco);
            Assert.Equal("12345678000000123", detalhe.NossoNumero);
            Assert.Equal(new DateTime(2025, 3, 10), detalhe.DataVencimento);
            Assert.Equal(150.75m, detalhe.ValorTitulo);
            Assert.Equal(152.25m, detalhe.ValorPago);
            Assert.Equal(1.50m, detalhe.JurosMora);
            Assert.Equal(new DateTime(2025, 3, 12), detalhe.DataOcorrencia);
            Assert.Equal(new DateTime(2025, 3, 13), detalhe.DataCredito);
            // Tariff and IOF are checked on the objects returned by the per-segment readers, not
            // on detalhe.
            Assert.Equal(2.50m, banco.LerDetalheSegmentoTRetornoCNAB240(LinhaT("10032025")).ValorTarifas);
            Assert.Equal(1.23m, banco.LerDetalheSegmentoURetornoCNAB240(LinhaU("13032025")).ValorIOFRecolhido);
            Assert.Equal(OcorrenciaRetornoBoleto.Liquidacao_normal, detalhe.EnumOcorrenciaRetorno);
            Assert.Equal("Liquidação normal", detalhe.DescricaoOcorrencia);
        }

        [Fact]
        public void Retorno_rejeita_outro_segmento_e_aceita_datas_zeradas()
        {
            IBanco banco = new Banco(85);

            var erro = Assert.ThrowsAny<Exception>(() => banco.LerDetalheSegmentoTRetornoCNAB240(LinhaU("13032025")));
            Assert.Equal("Erro ao processar arquivo de RETORNO - SEGMENTO T.", erro.Message);

            // An all-zero due date yields DateTime.MinValue, but an all-zero credit date yields
            // today's date, so the two readers handle zero dates differently.
            Assert.Equal(DateTime.MinValue, banco.LerDetalheSegmentoTRetornoCNAB240(LinhaT("00000000")).DataVencimento);
            Assert.Equal(DateTime.Today, banco.LerDetalheSegmentoURetornoCNAB240(LinhaU("00000000")).DataCredito);
        }
    }
}
