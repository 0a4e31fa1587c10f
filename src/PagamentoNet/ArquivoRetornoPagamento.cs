/*
 * Reads a CNAB240 payment return file line by line and collects one DetalheRetornoPagamento per
 * detail record (type 3) into ListaDetalhes. The record type comes from position 7 and the segment
 * from position 13. Header, batch and trailer lines only raise OnLinhaLida. The file header is
 * parsed into one HeaderDeArquivoCNAB240 that every detail of the read shares. Segment J details
 * get their J fields parsed; other detail segments are added with an empty SegmentoJ.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BoletoNet;

namespace PagamentoNet
{
    public class ArquivoRetornoPagamento : PagamentoNet.AbstractArquivoRetornoPagamento, PagamentoNet.IArquivoRetornoPagamento
    {
        #region Declarações
        /// <summary>
        /// Null after the parameterless constructor; LerArquivoRetorno(banco) then fails inside the
        /// try and surfaces as "Erro ao ler arquivo."
        /// </summary>
        readonly private Stream _streamArquivo;

        public Stream StreamArquivo
        {
            get { return _streamArquivo; }
        }

        /// <summary>
        /// Never cleared, so reading twice into the same object appends the second file's details
        /// after the first's.
        /// </summary>
        List<DetalheRetornoPagamento> _listaDetalhes = new List<DetalheRetornoPagamento>();
        public List<DetalheRetornoPagamento> ListaDetalhes { get => _listaDetalhes; set => _listaDetalhes = value; }

        #endregion Declarações
        #region Construtores

        public ArquivoRetornoPagamento()
        {
            TipoArquivo = TipoArquivo.CNAB240;
        }

        public ArquivoRetornoPagamento(Stream streamArquivo)
        {
            TipoArquivo = TipoArquivo.CNAB240;
            _streamArquivo = streamArquivo;
        }

        public ArquivoRetornoPagamento(string caminhoArquivo)
        {
            TipoArquivo = TipoArquivo.CNAB240;
            // Opens the file for reading. Only the reader's underlying stream is kept, and it is
            // closed when a read finishes.
            _streamArquivo = new StreamReader(caminhoArquivo).BaseStream;
        }

        #endregion Construtores

        public void LerArquivoRetorno(IBanco banco)
        {
            LerArquivoRetorno(banco, this.StreamArquivo);
        }

        public override void LerArquivoRetorno(IBanco banco, Stream arquivo)
        {
            try
            {
                // The reader is also disposed, closing the stream, when a line fails to parse.
                using StreamReader arquivoRetorno = new StreamReader(arquivo, Encoding.UTF8);

                HeaderDeArquivoCNAB240 headerArquivo = new HeaderDeArquivoCNAB240();
                string registro = "";
                while ((registro = arquivoRetorno.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(registro))
                    {
                        // Every non-empty line needs at least 14 characters or Substring throws. A
                        // Y segment line is skipped by reading the next line in its place. That
                        // line is not checked for being empty or another Y, and a Y on the last
                        // line leaves registro null and fails.
                        if (registro.Substring(13, 1) == "Y")
                        {
                            registro = arquivoRetorno.ReadLine();
                        }
                        // Created for each line but added to the list only for type 3 records;
                        // types missing from the switch are ignored without error.
                        DetalheRetornoPagamento detalhe = new DetalheRetornoPagamento();
                        switch (registro.Substring(7, 1))
                        {
                            case "0": // Registro Headder do Arquivo
                                OnLinhaLida(null, registro, EnumTipodeLinhaLida.HeaderDeArquivo);
                                headerArquivo.LerHeaderDeArquivoCNAB240(registro);
                                break;

                            case "1": // Registro Headder do Lote
                                OnLinhaLida(null, registro, EnumTipodeLinhaLida.HeaderDeLote);
                                break;

                            case "3": // Registro com os Detalhes
                                if (registro.Substring(13, 1) == "J")
                                {
                                    // The event fires before the segment is parsed, so a handler
                                    // sees detalhe with an empty SegmentoJ.
                                    OnLinhaLida(detalhe, registro, EnumTipodeLinhaLida.DetalheSegmentoJ);
                                    detalhe.SegmentoJ.LerDetalheSegmentoJRetorno(registro);
                                }
                                // Shared by reference, so each detail reflects whatever the last
                                // type 0 line parsed into the header, even one read after the
                                // detail.
                                detalhe.HeaderArquivo = headerArquivo;
                                ListaDetalhes.Add(detalhe);
                                break;

                            case "5": // Registro Trailler do Lote
                                OnLinhaLida(null, registro, EnumTipodeLinhaLida.TraillerDeLote);
                                break;

                            case "9": // Registro Trailler do Arquivo
                                OnLinhaLida(null, registro, EnumTipodeLinhaLida.TraillerDeArquivo);
                                break;
                        }
                    }
                }
                arquivoRetorno.Close();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao ler arquivo.", ex);
            }
        }
    }

    /// <summary>
    /// Holds one detail's segment J data and the file header it came from; both default to new
    /// empty objects.
    /// </summary>
    public class DetalheRetornoPagamento
    {
        #region Declarações

        private DetalheSegmentoJRetorno _segmentoJ = new DetalheSegmentoJRetorno();
        public DetalheSegmentoJRetorno SegmentoJ
        {
            get { return _segmentoJ; }
            set { _segmentoJ = value; }
        }

        private HeaderDeArquivoCNAB240 _headerArquivo = new HeaderDeArquivoCNAB240();

        public HeaderDeArquivoCNAB240 HeaderArquivo
        {
            get { return _headerArquivo; }
            set { _headerArquivo = value; }
        }

        #endregion Declarações

        #region Construtores

        public DetalheRetornoPagamento()
        {
        }

        public DetalheRetornoPagamento(DetalheSegmentoJRetorno segmentoJ)
        {
            _segmentoJ = segmentoJ;
        }
        #endregion Construtores
    }
}
