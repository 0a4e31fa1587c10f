/*
 * Chooses a bank implementation from its numeric code when constructed and forwards every IBanco
 * member to that one instance, arguments and results unchanged. Only code 85 is handled, creating
 * Banco_Ailos, and any other code throws NotImplementedException, so a Banco never exists without
 * an implementation. State the implementation keeps between calls, such as the counters of a
 * payment file, lives in that instance. Every call for one file therefore has to go through the
 * same Banco.
 */
using System;
using PagamentoNet;

namespace BoletoNet
{
    /// <summary>
    /// O banco de um código. Cria a implementação do banco e passa a ela cada membro de IBanco.
    /// </summary>
    public class Banco : IBanco
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so every forwarded call reaches the same
        /// object.
        /// </summary>
        private readonly IBanco _banco;

        #region Construtores

        public Banco(int codigoBanco)
        {
            // Each supported code needs its own case here. Example: new Banco(85) builds a
            // Banco_Ailos, while new Banco(1) throws.
            switch (codigoBanco)
            {
                case 85:
                    _banco = new Banco_Ailos();
                    break;
                default:
                    // The exception escapes the constructor, so no Banco without an implementation
                    // is ever returned to the caller.
                    throw new NotImplementedException("Banco " + codigoBanco + " não implementado.");
            }
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Read from the implementation on each access, so they always show its current values.
        /// </summary>
        public int Codigo { get { return _banco.Codigo; } }
        public int Digito { get { return _banco.Digito; } }
        public string Nome { get { return _banco.Nome; } }

        #endregion Propriedades

        #region Boleto

        /// <summary>
        /// Forwarded unchanged: what validating and formatting do to the boleto is decided entirely
        /// by the implementation.
        /// </summary>
        public void ValidaBoleto(Boleto boleto) { _banco.ValidaBoleto(boleto); }
        public void FormataNumeroDocumento(Boleto boleto) { _banco.FormataNumeroDocumento(boleto); }
        public void FormataNossoNumero(Boleto boleto) { _banco.FormataNossoNumero(boleto); }
        public void FormataCodigoBarra(Boleto boleto) { _banco.FormataCodigoBarra(boleto); }
        public void FormataLinhaDigitavel(Boleto boleto) { _banco.FormataLinhaDigitavel(boleto); }

        #endregion Boleto

        #region Remessa

        public string GerarHeaderRemessa(string numeroConvenio, Cedente cedente, TipoArquivo tipoArquivo, int numeroArquivoRemessa, String codOcorrencia, String versaoArquivoRemessa)
        {
            return _banco.GerarHeaderRemessa(numeroConvenio, cedente, tipoArquivo, numeroArquivoRemessa, codOcorrencia, versaoArquivoRemessa);
        }

        public string GerarHeaderLoteRemessa(string numeroConvenio, Cedente cedente, int numeroArquivoRemessa, TipoArquivo tipoArquivo, string versaoLoteRemessa)
        {
            return _banco.GerarHeaderLoteRemessa(numeroConvenio, cedente, numeroArquivoRemessa, tipoArquivo, versaoLoteRemessa);
        }

        public string GerarDetalheSegmentoPRemessa(Boleto boleto, int numeroRegistro, string numeroConvenio, Cedente cedente)
        {
            return _banco.GerarDetalheSegmentoPRemessa(boleto, numeroRegistro, numeroConvenio, cedente);
        }

        public string GerarDetalheSegmentoQRemessa(Boleto boleto, int numeroRegistro, TipoArquivo tipoArquivo)
        {
            return _banco.GerarDetalheSegmentoQRemessa(boleto, numeroRegistro, tipoArquivo);
        }

        public string GerarDetalheSegmentoRRemessa(Boleto boleto, int numeroRegistroDetalhe, TipoArquivo tipoArquivo)
        {
            return _banco.GerarDetalheSegmentoRRemessa(boleto, numeroRegistroDetalhe, tipoArquivo);
        }

        public string GerarDetalheSegmentoSRemessa(Boleto boleto, int numeroRegistroDetalhe, TipoArquivo tipoArquivo)
        {
            return _banco.GerarDetalheSegmentoSRemessa(boleto, numeroRegistroDetalhe, tipoArquivo);
        }

        /// <summary>
        /// This overload takes a title count; the payment overload further down takes only the next
        /// record number.
        /// </summary>
        public string GerarTrailerLoteRemessa(int numeroRegistro, int qtdTitulo)
        {
            return _banco.GerarTrailerLoteRemessa(numeroRegistro, qtdTitulo);
        }

        public string GerarTrailerRemessa(int numeroRegistro, TipoArquivo tipoArquivo, Decimal vltitulostotal)
        {
            return _banco.GerarTrailerRemessa(numeroRegistro, tipoArquivo, vltitulostotal);
        }

        #endregion Remessa

        #region Retorno

        public DetalheSegmentoTRetornoCNAB240 LerDetalheSegmentoTRetornoCNAB240(string registro)
        {
            return _banco.LerDetalheSegmentoTRetornoCNAB240(registro);
        }

        public DetalheSegmentoURetornoCNAB240 LerDetalheSegmentoURetornoCNAB240(string registro)
        {
            return _banco.LerDetalheSegmentoURetornoCNAB240(registro);
        }

        public DetalheRetorno LerDetalheRetornoCNAB240(DetalheRetorno detalhe, string registro)
        {
            return _banco.LerDetalheRetornoCNAB240(detalhe, registro);
        }

        public OcorrenciaRetornoBoleto RetornarEnumOcorrenciaBoleto(int codOcorrencia)
        {
            return _banco.RetornarEnumOcorrenciaBoleto(codOcorrencia);
        }

        #endregion Retorno

        #region Remessa de Pagamento

        /// <summary>
        /// The banco argument is passed on as received, separate from the wrapped instance that
        /// runs the check.
        /// </summary>
        public bool ValidarRemessaPagamento(TipoArquivo tipoArquivo, string numeroConvenio, IBanco banco, Cedente cedente, Pagamentos pagamentos, int numeroArquivoRemessa, out string mensagem)
        {
            return _banco.ValidarRemessaPagamento(tipoArquivo, numeroConvenio, banco, cedente, pagamentos, numeroArquivoRemessa, out mensagem);
        }

        /// <summary>
        /// Starts the state of a payment file in the wrapped instance; the batch, detail and
        /// trailer calls after it depend on that state.
        /// </summary>
        public string GerarHeaderRemessaPagamento(string numeroConvenio, Cedente cedente, TipoArquivo tipoArquivo, int numeroArquivoRemessa)
        {
            return _banco.GerarHeaderRemessaPagamento(numeroConvenio, cedente, tipoArquivo, numeroArquivoRemessa);
        }

        public string GerarHeaderLotePagamento(Pagamento pagamento, int numeroRegistro, TipoArquivo tipoArquivo)
        {
            return _banco.GerarHeaderLotePagamento(pagamento, numeroRegistro, tipoArquivo);
        }

        public string GerarDetalheRemessaPagamento(Pagamento pagamento, int numeroRegistro, TipoArquivo tipoArquivo)
        {
            return _banco.GerarDetalheRemessaPagamento(pagamento, numeroRegistro, tipoArquivo);
        }

        public string GerarDetalheSegmentoRemessaPagamento(Pagamento pagamento, int numeroRegistro)
        {
            return _banco.GerarDetalheSegmentoRemessaPagamento(pagamento, numeroRegistro);
        }

        /// <summary>
        /// Same name as the remessa overload above, told apart by its single parameter.
        /// </summary>
        public string GerarTrailerLoteRemessa(int numeroRegistro)
        {
            return _banco.GerarTrailerLoteRemessa(numeroRegistro);
        }

        public string GerarTrailerRemessaPagamentoLote(int numeroRegistro, decimal valorTotal)
        {
            return _banco.GerarTrailerRemessaPagamentoLote(numeroRegistro, valorTotal);
        }

        public string GerarTrailerLoteRemessaPagamento(int numeroRegistro, int numeroLote)
        {
            return _banco.GerarTrailerLoteRemessaPagamento(numeroRegistro, numeroLote);
        }

        #endregion Remessa de Pagamento
    }
}
