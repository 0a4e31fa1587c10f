/*
 * Writes a CNAB payment remittance to a stream and checks a payment list through the bank.
 * Generation writes a file header, then walks the payments in order, opening a new batch (lote)
 * each time a payment's segment differs from the previous one. It ends with one batch trailer and
 * one file trailer. Two running counters number the lines, one across the file and one within the
 * current batch. Every line written also goes to OnLinhaGerada, which raises LinhaDeArquivoGerada
 * for the wrapping object to relay.
 */
using System;
using System.IO;
using System.Text;
using BoletoNet;

namespace PagamentoNet
{
    /// <summary>
    /// Listing IArquivoRemessaPagamento again makes interface calls to GerarArquivoRemessaPagamento
    /// reach the method below, which hides the base one, rather than the base's forwarding version.
    /// </summary>
    internal class ArquivoRemessaPagamento : AbstractArquivoRemessaPagamento, IArquivoRemessaPagamento
    {
        #region Construtores

        public ArquivoRemessaPagamento()
        {
            TipoArquivo = TipoArquivo.CNAB400;
        }

        #endregion Construtores

        #region Métodos

        public override bool ValidarArquivoRemessaPagamento(string numeroConvenio, IBanco banco, Cedente cedente, Pagamentos pagamentos, int numeroArquivoRemessa, out string mensagem)
        {
            try
            {
                var arquivoRemessaEhValido = true;
                var mensagemRetorno = string.Empty;

                // The bank that generates the file validates the whole list, as GerarArquivoRemessaPagamento
                // gives that bank to every payment. A null or empty list is reported as valid with an
                // empty message.
                if (pagamentos != null && pagamentos.Count > 0)
                {
                    var mensagemValidarRemessa = string.Empty;
                    // A null banco throws here only when the list has payments.
                    var bancoArquivoRemessaEhValido = banco.ValidarRemessaPagamento(TipoArquivo, numeroConvenio, banco, cedente, pagamentos, numeroArquivoRemessa, out mensagemValidarRemessa);
                    if (!bancoArquivoRemessaEhValido)
                    {
                        mensagemRetorno += mensagemValidarRemessa;
                        arquivoRemessaEhValido = bancoArquivoRemessaEhValido;
                    }
                }
                mensagem = mensagemRetorno;
                return arquivoRemessaEhValido;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GerarArquivoRemessaPagamento(string numeroConvenio, IBanco banco, Cedente cedente, Pagamentos pagamentos, Stream arquivo, int numeroArquivoRemessa)
        {
            try
            {
                // Worked example with one non-237 segment and two payments: the batch header gets
                // 2 and the details get 1 and 2. The first closing line gets 4 (detalhe + 1) plus
                // the batch's value, and the last gets 6 (geral + 1) and lote 1. Six lines are
                // written.
                var numeroRegistroGeral = 2; // Número sequêncial no arquivo
                string linha;
                decimal valorTotalLotePagamentos = 0;
                // With an empty list no batch header is written, yet both trailers are: the batch
                // trailer gets 3 and value 0, and the file trailer gets 3 and lote 1, four lines
                // in all.
                int numeroRegistroDetalhe = 2;
                int numeroLote = 1;

                // The writer is closed at the end, which also closes the caller's stream.
                var arquivoRemessa = new StreamWriter(arquivo, Encoding.GetEncoding("ISO-8859-1"));
                linha = banco.GerarHeaderRemessaPagamento(numeroConvenio, cedente, TipoArquivo.CNAB240, numeroArquivoRemessa);
                arquivoRemessa.WriteLine(linha);
                OnLinhaGerada(null, linha, EnumTipodeLinha.HeaderDeArquivo);

                string segmentoCorrente = "";

                foreach (var pagamento in pagamentos)
                {
                    // The per-payment calls below go through pagamento.Banco, so this assignment
                    // routes them to the generating bank.
                    pagamento.Banco = banco;
                    if (segmentoCorrente != pagamento.Segmento)
                    {
                        // numeroRegistroGeral is 2 only before the first batch header, so this
                        // closes the previous batch on every later segment change. That trailer
                        // carries only the batch's line count, not its value.
                        if (numeroRegistroGeral > 2)
                        {
                            linha = pagamento.Banco.GerarTrailerLoteRemessa(numeroRegistroDetalhe);
                            arquivoRemessa.WriteLine(linha);
                            OnLinhaGerada(null, linha, EnumTipodeLinha.TraillerDeLote);

                            segmentoCorrente = pagamento.Segmento;
                            numeroRegistroDetalhe = 2;
                            numeroLote++;

                            numeroRegistroGeral++; // Trailler final do Lote
                        }

                        linha = pagamento.Banco.GerarHeaderLotePagamento(pagamento, numeroRegistroGeral, TipoArquivo.CNAB240);
                        arquivoRemessa.WriteLine(linha);
                        OnLinhaGerada(null, linha, EnumTipodeLinha.HeaderDeLote);

                        segmentoCorrente = pagamento.Segmento;
                        numeroRegistroDetalhe = 1;
                        valorTotalLotePagamentos = 0; // o último trailer de lote soma só o seu lote
                        numeroRegistroGeral++;
                    }

                    linha = pagamento.Banco.GerarDetalheRemessaPagamento(pagamento,numeroRegistroDetalhe , TipoArquivo.CNAB400);
                    // For bank 237 segment A, both counters advance one extra step after the
                    // detail is built, so each such payment takes two numbers in each counter.
                    if (segmentoCorrente == "A" && pagamento.Banco.Codigo == 237)
                    {
                        numeroRegistroDetalhe++;
                        numeroRegistroGeral++;
                    }
                        
                    arquivoRemessa.WriteLine(linha);
                    // Any segment other than J is reported as segment A.
                    OnLinhaGerada(pagamento, linha, segmentoCorrente == "J" ? EnumTipodeLinha.DetalheSegmentoJ : EnumTipodeLinha.DetalheSegmentoA);

                    // Segment J payments add a J52 line numbered with the advanced batch counter:
                    // with the detail at 1, J52 gets 2 and the next payment starts at 3.
                    if (segmentoCorrente == "J")
                    {
                        numeroRegistroGeral++;
                        numeroRegistroDetalhe++;

                        linha = pagamento.Banco.GerarDetalheSegmentoRemessaPagamento(pagamento,numeroRegistroDetalhe);
                        arquivoRemessa.WriteLine(linha);
                        OnLinhaGerada(pagamento, linha, EnumTipodeLinha.DetalheSegmentoJ52);
                    }

                    valorTotalLotePagamentos += pagamento.ValorPagamento;

                    numeroRegistroGeral++;
                    numeroRegistroDetalhe++;
                }

                linha = banco.GerarTrailerRemessaPagamentoLote((numeroRegistroDetalhe + 1), valorTotalLotePagamentos);
                arquivoRemessa.WriteLine(linha);
                OnLinhaGerada(null, linha, EnumTipodeLinha.TraillerDeLote);
                
                // Example with an A payment then a J payment, bank other than 237: two batches and
                // nine lines. The first batch trailer gets 2, the last batch trailer gets 4 with
                // only the J value, and this trailer gets 9 with lote 2.
                linha = banco.GerarTrailerLoteRemessaPagamento((numeroRegistroGeral + 1), numeroLote);
                arquivoRemessa.WriteLine(linha);
                OnLinhaGerada(null, linha, EnumTipodeLinha.TraillerDeArquivo);

                arquivoRemessa.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar arquivo remessa.", ex);
            }
        }

        #endregion Métodos
    }
}
