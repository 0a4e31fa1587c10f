/*
 * Event data for a line read from a payment file: it carries the raw line text, the parsed detail
 * as an untyped object and, optionally, the line type, all read-only after construction.
 */
namespace PagamentoNet
{
    using System;

    /// <summary>
    /// Summary description for PagamentoLinhaDeArquivoLidaArgs.
    /// </summary>
    public class PagamentoLinhaDeArquivoLidaArgs : EventArgs
    {
        #region Variáveis

        private string _linha;
        private object _detalhe;
        private EnumTipodeLinhaLida _tipoLinha;

        #endregion Variáveis

        #region Construtores

        /// <summary>
        /// Leaves TipoLinha at the default value of EnumTipodeLinhaLida, so when this overload is
        /// used, handlers cannot tell a real line type apart from that default.
        /// </summary>
        public PagamentoLinhaDeArquivoLidaArgs(object detalhe, string linha)
        {
            try
            {
                this._linha = linha;
                this._detalhe = detalhe;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao instanciar objeto", ex);
            }
        }

        public PagamentoLinhaDeArquivoLidaArgs(object detalhe, string linha, EnumTipodeLinhaLida tipoLinha)
        {
            try
            {
                this._linha = linha;
                this._detalhe = detalhe;
                this._tipoLinha = tipoLinha;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao instanciar objeto", ex);
            }
        }

        #endregion Construtores

        #region Propriedades

        public string Linha
        {
            get { return _linha; }
        }

        /// <summary>
        /// Typed as object, so handlers must cast it to the detail type they expect.
        /// </summary>
        public object Detalhe
        {
            get { return _detalhe; }
        }

        public EnumTipodeLinhaLida TipoLinha
        {
            get { return _tipoLinha; }
        }

        #endregion Propriedades
    }
}
