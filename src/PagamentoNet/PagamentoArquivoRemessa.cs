/*
 * A concrete payment remittance file type that passes the chosen file type to its abstract base.
 */
namespace PagamentoNet
{
    using BoletoNet;

    public class PagamentoArquivoRemessa : AbstractArquivoRemessaPagamento, IArquivoRemessaPagamento
    {
        #region Construtores

        public PagamentoArquivoRemessa(TipoArquivo tipoarquivo)
            : base(tipoarquivo)
		{ }

		#endregion Construtores
    }
}
