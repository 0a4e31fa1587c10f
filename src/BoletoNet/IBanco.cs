/*
 * Declares what each bank implementation supplies. For the boleto, it validates and formats the
 * document number, nosso número, bar code and digitable line. For CNAB240 collection remittance,
 * it writes the file header, batch header, P, Q, R and S segments, and the batch and file
 * trailers. It also reads the T and U return segments and writes the payment remittance lines.
 * Each Gerar method returns one line as a string. Detail and trailer methods receive their record
 * numbers from the caller, so the file writer controls the order and the counting.
 */
using System;
using PagamentoNet;

namespace BoletoNet
{
    /// <summary>
    /// Um banco: o boleto e suas linhas de remessa e retorno CNAB240, e as linhas de remessa de
    /// pagamentos.
    /// </summary>
    public interface IBanco
    {
        int Codigo { get; }
        int Digito { get; }
        string Nome { get; }

        #region Boleto

        /// <summary>
        /// For bank 85, the tests show that this both validates and fills the boleto. It sets the
        /// bar code, the digitable line and today's processing and document dates, and it throws
        /// "Nosso número inválido" for a nosso número of 0.
        /// </summary>
        void ValidaBoleto(Boleto boleto);
        void FormataNumeroDocumento(Boleto boleto);
        void FormataNossoNumero(Boleto boleto);
        void FormataCodigoBarra(Boleto boleto);
        void FormataLinhaDigitavel(Boleto boleto);

        #endregion Boleto

        #region Remessa

        string GerarHeaderRemessa(string numeroConvenio, Cedente cedente, TipoArquivo tipoArquivo, int numeroArquivoRemessa, String codOcorrencia, String versaoArquivoRemessa);
        string GerarHeaderLoteRemessa(string numeroConvenio, Cedente cedente, int numeroArquivoRemessa, TipoArquivo tipoArquivo, string versaoLoteRemessa);
        string GerarDetalheSegmentoPRemessa(Boleto boleto, int numeroRegistro, string numeroConvenio, Cedente cedente);
        string GerarDetalheSegmentoQRemessa(Boleto boleto, int numeroRegistro, TipoArquivo tipoArquivo);
        string GerarDetalheSegmentoRRemessa(Boleto boleto, int numeroRegistroDetalhe, TipoArquivo tipoArquivo);
        string GerarDetalheSegmentoSRemessa(Boleto boleto, int numeroRegistroDetalhe, TipoArquivo tipoArquivo);
        string GerarTrailerLoteRemessa(int numeroRegistro, int qtdTitulo);
        string GerarTrailerRemessa(int numeroRegistro, TipoArquivo tipoArquivo, Decimal vltitulostotal);

        #endregion Remessa

        #region Retorno

        DetalheSegmentoTRetornoCNAB240 LerDetalheSegmentoTRetornoCNAB240(string registro);
        DetalheSegmentoURetornoCNAB240 LerDetalheSegmentoURetornoCNAB240(string registro);
        DetalheRetorno LerDetalheRetornoCNAB240(DetalheRetorno detalhe, string registro);
        /// <summary>
        /// Maps a numeric return code to OcorrenciaRetornoBoleto, the type of the T segment's
        /// EnumOcorrenciaRetorno.
        /// </summary>
        OcorrenciaRetornoBoleto RetornarEnumOcorrenciaBoleto(int codOcorrencia);

        #endregion Retorno

        #region Remessa de Pagamento

        bool ValidarRemessaPagamento(TipoArquivo tipoArquivo, string numeroConvenio, IBanco banco, Cedente cedente, Pagamentos pagamentos, int numeroArquivoRemessa, out string mensagem);
        string GerarHeaderRemessaPagamento(string numeroConvenio, Cedente cedente, TipoArquivo tipoArquivo, int numeroArquivoRemessa);
        string GerarHeaderLotePagamento(Pagamento pagamento, int numeroRegistro, TipoArquivo tipoArquivo);
        string GerarDetalheRemessaPagamento(Pagamento pagamento, int numeroRegistro, TipoArquivo tipoArquivo);
        string GerarDetalheSegmentoRemessaPagamento(Pagamento pagamento, int numeroRegistro);
        /// <summary>
        /// Overload of the collection GerarTrailerLoteRemessa without a title count. A caller picks
        /// between the two by argument count alone.
        /// </summary>
        string GerarTrailerLoteRemessa(int numeroRegistro);
        string GerarTrailerRemessaPagamentoLote(int numeroRegistro, decimal valorTotal);
        string GerarTrailerLoteRemessaPagamento(int numeroRegistro, int numeroLote);

        #endregion Remessa de Pagamento
    }
}
