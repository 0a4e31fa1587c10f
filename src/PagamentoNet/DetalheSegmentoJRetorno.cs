using System;

namespace PagamentoNet
{
    /// <summary>
    /// Segmento J (pagamento de título) de um retorno de pagamentos CNAB240.
    /// </summary>
    public class DetalheSegmentoJRetorno
    {
        #region Métodos

        public void LerDetalheSegmentoJRetorno(string registro)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        #endregion Métodos
    }
}
