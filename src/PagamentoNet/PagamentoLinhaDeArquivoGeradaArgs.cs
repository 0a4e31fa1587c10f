/*
 * Event data for a line written to a payment file: it carries the generated line text, the payment
 * it came from and the line's type, all fixed at construction and exposed read-only.
 */
namespace PagamentoNet
{
    using System;

    /// <summary>
    /// Summary description for PagamentoLinhaDeArquivoGeradaArgs.
    /// </summary>
    public class PagamentoLinhaDeArquivoGeradaArgs : EventArgs
    {
        #region Variáveis

        private string _linha;
        private Pagamento _pagamento;
        private EnumTipodeLinha _tipoLinha;

        #endregion Variáveis

        #region Construtores

        public PagamentoLinhaDeArquivoGeradaArgs(Pagamento pagamento, string linha, EnumTipodeLinha tipoLinha)
        {
            // Any exception during the assignments is rethrown with a generic message, keeping the
            // original as InnerException.
            try
            {
                this._pagamento = pagamento;
                this._linha = linha;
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

        public Pagamento Pagamento
        {
            get { return _pagamento; }
        }

        public EnumTipodeLinha TipoLinha
        {
            get { return _tipoLinha; }
        }

        #endregion Propriedades
    }
}
