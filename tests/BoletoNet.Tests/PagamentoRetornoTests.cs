/*
 * Tests the payment return reader for bank 85 on in-memory files built from fixed-width lines. It
 * checks that each recognized line raises LinhaDeArquivoLida with the reader as sender, and that
 * every J line becomes a detail holding its parsed segment and the file header. A J-52 line yields
 * a detail without parsed fields. Y and unknown-type lines add no detail, and a short line fails
 * with a single wrapped message.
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
    public class PagamentoRetornoTests
    {
        private const string CodigoBarras = "08591101600000150751234561234567800000012301";

        /// <summary>
        /// Fields sit at the offsets that HeaderDeArquivoCNAB240 reads: 2 at offset 142 marks a
        /// return, and 000007 at offset 157 is the file number.
        /// </summary>
        private static readonly string Header =
            ("085" + "0000" + "0" + new string(' ', 9) + "2" + "12345678000195" + "654321".PadRight(20) +
             "00101" + "2" + "000001234567" + "8" + " " + "EMPRESA PAGADORA".PadRight(30) + "BANCO AILOS".PadRight(30) +
             new string(' ', 10) + "2" + "11032025" + "093000" + "000007" + "089").PadRight(240);

        /// <summary>
        /// The pieces add up to exactly 240 characters, and the paid value, payment date and
        /// occurrence fall at offsets 152, 144 and 230. Offset 17 starts the bar code, never 52.
        /// </summary>
        private static string LinhaJ(int registro, string valorPago, string dataPagamento, string ocorrencia)
        {
            return "0850001" + "3" + registro.ToString("00000") + "J" + "0" + "00" + CodigoBarras +
                   "EMPRESA EXEMPLO".PadRight(30) + "10032025" + "000000000015075" + new string('0', 30) +
                   dataPagamento + valorPago + new string('0', 15) + "PAG1".PadRight(20) +
                   "12345678000000123".PadRight(20) + "09" + new string(' ', 6) + ocorrencia.PadRight(10);
        }

        private static ArquivoRetornoPagamento Arquivo(params string[] linhas)
        {
            // The stream goes to the constructor, so the later LerArquivoRetorno call passes only
            // the bank.
            return new ArquivoRetornoPagamento(new MemoryStream(Encoding.UTF8.GetBytes(string.Join("\r\n", linhas))));
        }

        [Fact]
        public void Retorno_le_os_segmentos_J_com_o_header_do_arquivo_e_avisa_cada_linha()
        {
            var retorno = Arquivo(
                Header,
                "08500011C2031045 ".PadRight(240),
                LinhaJ(1, "000000000015075", "10032025", "00"),
                ("0850001300002J 0052" + "2012345678000195").PadRight(240),
                LinhaJ(3, "000000000020000", "11032025", "BD"),
                "08500015".PadRight(240),
                "08599999".PadRight(240));
            var eventos = new List<(object Sender, PagamentoLinhaDeArquivoLidaArgs Args)>();
            retorno.LinhaDeArquivoLida += (sender, e) => eventos.Add((sender, e));

            retorno.LerArquivoRetorno(new Banco(85));

            // The J-52 line still reports as DetalheSegmentoJ, which gives three J events.
            Assert.Equal(new[] { EnumTipodeLinhaLida.HeaderDeArquivo, EnumTipodeLinhaLida.HeaderDeLote, EnumTipodeLinhaLida.DetalheSegmentoJ,
                                 EnumTipodeLinhaLida.DetalheSegmentoJ, EnumTipodeLinhaLida.DetalheSegmentoJ,
                                 EnumTipodeLinhaLida.TraillerDeLote, EnumTipodeLinhaLida.TraillerDeArquivo },
                         eventos.Select(evento => evento.Args.TipoLinha));
            Assert.All(eventos, evento => Assert.Same(retorno, evento.Sender));

            var detalhes = retorno.ListaDetalhes;
            Assert.Equal(3, detalhes.Count);
            Assert.Same(detalhes[0], eventos[2].Args.Detalhe);
            Assert.All(detalhes, detalhe => Assert.Equal(7, detalhe.HeaderArquivo.NumeroSequencialArquivo));
            Assert.Equal(2, detalhes[0].HeaderArquivo.CodigoRemessaRetorno);

            var primeiro = detalhes[0].SegmentoJ;
            Assert.Equal(CodigoBarras, primeiro.CodigoBarras);
            Assert.Equal(150.75m, primeiro.ValorPagamento);
            Assert.Equal(new DateTime(2025, 3, 10), primeiro.DataPagamento);
            Assert.Equal("00", primeiro.CodigoOcorrencia);
            // The J-52 detail stays empty because LerDetalheSegmentoJRetorno returns before
            // reading when offset 17 holds 52.
            Assert.Null(detalhes[1].SegmentoJ.CodigoBarras);
            // 000000000020000 with two implied decimals is 200.
            Assert.Equal(200m, detalhes[2].SegmentoJ.ValorPagamento);
            Assert.Equal(new DateTime(2025, 3, 11), detalhes[2].SegmentoJ.DataPagamento);
            Assert.Equal("BD", detalhes[2].SegmentoJ.CodigoOcorrencia);
        }

        [Fact]
        public void Retorno_troca_a_linha_Y_pela_seguinte_e_passa_por_tipo_desconhecido()
        {
            var retorno = Arquivo(
                Header,
                "0850001300001Y".PadRight(240),
                LinhaJ(2, "000000000015075", "10032025", "00"),
                "0850001400000".PadRight(240));

            retorno.LerArquivoRetorno(new Banco(85));

            Assert.Equal(CodigoBarras, Assert.Single(retorno.ListaDetalhes).SegmentoJ.CodigoBarras);
        }

        [Fact]
        public void Retorno_com_linha_curta_falha()
        {
            var erro = Assert.ThrowsAny<Exception>(() => Arquivo(Header, "0850001").LerArquivoRetorno(new Banco(85)));

            // Only the outer message is checked. Whatever failed inside reaches the caller wrapped
            // as "Erro ao ler arquivo."
            Assert.Equal("Erro ao ler arquivo.", erro.Message);
        }
    }
}
