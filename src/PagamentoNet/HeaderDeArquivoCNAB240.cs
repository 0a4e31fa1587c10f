using System;

namespace PagamentoNet
{
    /// <summary>
    /// Header de arquivo (registro 0) de um retorno de pagamentos CNAB240.
    /// </summary>
    public class HeaderDeArquivoCNAB240
    {
        #region Métodos

        public void LerHeaderDeArquivoCNAB240(string registro)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        #endregion Métodos
    }
}
