/*
 * Wraps a payment remittance generator behind a base class. The public constructor creates an
 * inner ArquivoRemessaPagamento, and validation and generation are forwarded to it. Each line the
 * inner object reports through its own LinhaDeArquivoGerada event is raised again here, with this
 * object as sender. Generation also records its arguments in the properties, so they describe the
 * last file generated; validation leaves them untouched.
 */
using System;
using System.IO;
using BoletoNet;

namespace PagamentoNet
{
    public abstract class AbstractArquivoRemessaPagamento : IArquivoRemessaPagamento
    {
        #region Campos

        /// <summary>
        /// Set only by the public constructor. The protected constructor leaves it null, and
        /// ArquivoRemessaPagamento, built that way, supplies its own validation and generation
        /// instead of forwarding.
        /// </summary>
        private IArquivoRemessaPagamento _arquivoRemessa;

        #endregion Campos

        #region Eventos

        public event EventHandler<PagamentoLinhaDeArquivoGeradaArgs> LinhaDeArquivoGerada; 

        #endregion Eventos

        #region Contrutores

        protected AbstractArquivoRemessaPagamento()
        {
        }

        public AbstractArquivoRemessaPagamento(TipoArquivo tipoArquivo)
        {
            TipoArquivo = tipoArquivo;
            _arquivoRemessa = new ArquivoRemessaPagamento();
            // This subscription is what relays the inner generator's lines; without it, handlers
            // attached to this object would receive nothing.
            _arquivoRemessa.LinhaDeArquivoGerada += _arquivoRemessa_LinhaDeArquivoGerada;
        }

        private void _arquivoRemessa_LinhaDeArquivoGerada(object sender, PagamentoLinhaDeArquivoGeradaArgs e)
        {
            OnLinhaGerada(e.Pagamento, e.Linha, e.TipoLinha);
        } 

        #endregion Contrutores

        #region Propriedades

        public virtual string NumeroConvenio { get; set; }
        public virtual int NumeroArquivoRemessa { get; set; }
        public virtual Cedente Cedente { get; protected set; }
        public virtual IBanco Banco { get; protected set; }
        public virtual TipoArquivo TipoArquivo { get; protected set; }
        public virtual Pagamentos Pagamentos { get; protected set; }
        public string VersaoLayoutArquivoRemessa { get; set; }


        #endregion Propriedades

        #region Métodos
        public virtual bool ValidarArquivoRemessaPagamento(string numeroConvenio, IBanco banco, Cedente cedente, Pagamentos pagamentos, int numeroArquivoRemessa, out string mensagem)
        {
            try
            {
                // The inner generator validates with its own TipoArquivo, set to CNAB400 in its
                // constructor, not with the value passed to this object's constructor.
                return _arquivoRemessa.ValidarArquivoRemessaPagamento(numeroConvenio, banco, cedente, pagamentos, numeroArquivoRemessa, out mensagem);
            }
            catch (Exception ex)
            {                
                throw ex;
            }
        }

        public virtual void GerarArquivoRemessaPagamento(string numeroConvenio, IBanco banco, Cedente cedente, Pagamentos pagamentos, Stream arquivo, int numeroArquivoRemessa)
        {
            Banco = banco;
            Cedente = cedente;
            Pagamentos = pagamentos;
            NumeroConvenio = numeroConvenio;
            NumeroArquivoRemessa = numeroArquivoRemessa;
            _arquivoRemessa.GerarArquivoRemessaPagamento(numeroConvenio, banco, cedente, pagamentos, arquivo, numeroArquivoRemessa);
        }
        
        public virtual void OnLinhaGerada(Pagamento pagamento, string linha, EnumTipodeLinha tipoLinha)
        {
            try
            {
                // Handler exceptions are wrapped here. For relayed lines this happens twice, once
                // in each object's OnLinhaGerada, and generation then wraps the result once more
                // as "Erro ao gerar arquivo remessa."
                LinhaDeArquivoGerada?.Invoke(this, new PagamentoLinhaDeArquivoGeradaArgs(pagamento, linha, tipoLinha));
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao gerar evento.", ex);
            }
        }
        #endregion
    }
}
