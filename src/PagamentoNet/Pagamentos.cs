/*
 * A list of payments with shared Banco, account, cedente and favorecido properties. Its Add checks
 * that an item has a bank, an account, a cedente and a favorecido, then runs the item's Valida
 * before storing it.
 */
namespace PagamentoNet
{
    using System.Collections.Generic;
    using BoletoNet;

    /// <summary>
    /// Summary description for Pagamentos
    /// </summary>
    public class Pagamentos : List<Pagamento>
    {
        #region Propriedades
        public Banco Banco { get; set; }
        public ContaBancaria ContaBancaria { get; set; }
        public Cedente Cedente { get; set; }
        public Favorecido Favorecido { get; set; }
        #endregion

        #region Métodos
        /// <summary>
        /// The checks run in order, so the first missing reference decides the message. Valida can
        /// still throw afterwards, for example when DataPagamento is unset, and the item is then
        /// not added.
        /// </summary>
        private void Add(Pagamento item)
        {
            if (item.Banco == null)
                throw new System.Exception("Pagamento não possui Banco.");
            if (item.ContaBancaria == null)
                throw new System.Exception("Pagamento não possui conta bancária.");
            if (item.Cedente == null)
                throw new System.Exception("Pagamento não possui cedente.");
            if (item.Favorecido == null)
                throw new System.Exception("Pagamento não possui favorecido.");
            item.Valida();
            base.Add(item);
        }

        #endregion Métodos

        public Pagamentos()
        {        }
    }
}
