using System;
using System.IO;
using BoletoNet;

namespace PagamentoNet
{
    /// <summary>
    /// Base dos leitores de retorno de pagamentos: cada linha reconhecida é avisada pelo evento
    /// LinhaDeArquivoLida, com este objeto como sender.
    /// </summary>
    public abstract class AbstractArquivoRetornoPagamento : IArquivoRetornoPagamento
    {
        #region Eventos

        public event EventHandler<PagamentoLinhaDeArquivoLidaArgs> LinhaDeArquivoLida;

        #endregion Eventos

        #region Propriedades

        public virtual TipoArquivo TipoArquivo { get; protected set; }

        #endregion Propriedades

        #region Métodos

        public abstract void LerArquivoRetorno(IBanco banco, Stream arquivo);

        public virtual void OnLinhaLida(object detalhe, string linha, EnumTipodeLinhaLida tipoLinha)
        {
            try
            {
                // An exception from any subscriber is wrapped here and aborts the read.
                LinhaDeArquivoLida?.Invoke(this, new PagamentoLinhaDeArquivoLidaArgs(detalhe, linha, tipoLinha));
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar evento.", ex);
            }
        }

        #endregion Métodos
    }
}
