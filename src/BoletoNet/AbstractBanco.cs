/*
 * Computes the FEBRABAN due-date factor and the module-10 check digit. It declares the boleto,
 * remessa and retorno members each bank supplies, and builds the 240-column lines of a CNAB240
 * payment remessa itself. The payment lines depend on private state and on a call order.
 * GerarHeaderRemessaPagamento stores the agreement and paying company and resets the batch
 * counter, each GerarHeaderLotePagamento opens the next batch and clears its running value, and
 * each detail adds its value. The batch trailer then writes that count and sum, and the file
 * trailer closes the file. Every field is fitted to a fixed width by the Texto, Numero, Valor and
 * Data helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using PagamentoNet;

namespace BoletoNet
{
    /// <summary>
    /// Base dos bancos: as regras FEBRABAN comuns a todos e os membros que cada banco implementa.
    /// </summary>
    public abstract class AbstractBanco
    {
        #region Propriedades

        /// <summary>
        /// Codigo fills the first three columns of every payment line. It also decides the
        /// same-bank cases: the forma de lançamento of a batch and the câmara of a segment A
        /// detail.
        /// </summary>
        public int Codigo { get; protected set; }
        public int Digito { get; protected set; }
        public string Nome { get; protected set; }

        #endregion Propriedades

        #region Regras FEBRABAN

        /// <summary>
        /// Dias de 07/10/1997 até o vencimento. Em 22/02/2025 (o dia 10000) o fator recomeça em
        /// 1000, e assim a cada 9000 dias, para continuar com quatro dígitos.
        /// </summary>
        public static int FatorVencimento(Boleto boleto)
        {
            // Only the date part counts, so a time of day on the due date changes nothing. A due
            // date before the base gives a negative count, which the next line returns unchanged.
            // Example: 10/03/2025 is 16 days after 22/02/2025, so dias is 10016 and the factor is
            // 1000 + 16 = 1016.
            int dias = (boleto.DataVencimento.Date - new DateTime(1997, 10, 7)).Days;
            // From day 10000 on, each 9000-day cycle maps onto 1000 to 9999: day 18999 gives 1000
            // + 8999 = 9999, and day 19000 gives 1000 again.
            return dias < 10000 ? dias : 1000 + (dias - 10000) % 9000;
        }

        /// <summary>
        /// Módulo 10: pesos 2 e 1 a partir da direita, os dígitos de cada produto somados, e o
        /// dígito é (10 - soma mod 10) mod 10.
        /// </summary>
        public static int Mod10(string sequencia)
        {
            int soma = 0;
            int peso = 2;
            for (int i = sequencia.Length - 1; i >= 0; i--)
            {
                // Adding the two digits of each product keeps every step to one digit: with weight
                // 2, a 7 gives 14 and adds 1 + 4 = 5.
                int produto = (int)Char.GetNumericValue(sequencia[i]) * peso;
                soma += produto / 10 + produto % 10;
                peso = peso == 2 ? 1 : 2;
            }
            // The outer mod 10 turns a sum that is already a multiple of ten into digit 0 rather
            // than 10. Example: "12" weighs 2×2 and 1×1, sums to 5 and gives 5, while "123" sums 6
            // + 2 + 2 = 10 and gives 0.
            return (10 - soma % 10) % 10;
        }

        #endregion Regras FEBRABAN

        #region Boleto

        /// <summary>
        /// The boleto, remessa and retorno members below have no shared code here. Each concrete
        /// bank implements them, and Banco forwards each call to the instance it created.
        /// </summary>
        public abstract void ValidaBoleto(Boleto boleto);
        public abstract void FormataNumeroDocumento(Boleto boleto);
        public abstract void FormataNossoNumero(Boleto boleto);
        public abstract void FormataCodigoBarra(Boleto boleto);
        public abstract void FormataLinhaDigitavel(Boleto boleto);

        #endregion Boleto

        #region Remessa

        public abstract string GerarHeaderRemessa(string numeroConvenio, Cedente cedente, TipoArquivo tipoArquivo, int numeroArquivoRemessa, String codOcorrencia, String versaoArquivoRemessa);
        public abstract string GerarHeaderLoteRemessa(string numeroConvenio, Cedente cedente, int numeroArquivoRemessa, TipoArquivo tipoArquivo, string versaoLoteRemessa);
        public abstract string GerarDetalheSegmentoPRemessa(Boleto boleto, int numeroRegistro, string numeroConvenio, Cedente cedente);
        public abstract string GerarDetalheSegmentoQRemessa(Boleto boleto, int numeroRegistro, TipoArquivo tipoArquivo);
        public abstract string GerarDetalheSegmentoRRemessa(Boleto boleto, int numeroRegistroDetalhe, TipoArquivo tipoArquivo);
        public abstract string GerarDetalheSegmentoSRemessa(Boleto boleto, int numeroRegistroDetalhe, TipoArquivo tipoArquivo);
        public abstract string GerarTrailerLoteRemessa(int numeroRegistro, int qtdTitulo);
        public abstract string GerarTrailerRemessa(int numeroRegistro, TipoArquivo tipoArquivo, Decimal vltitulostotal);

        #endregion Remessa

        #region Retorno

        public abstract DetalheSegmentoTRetornoCNAB240 LerDetalheSegmentoTRetornoCNAB240(string registro);
        public abstract DetalheSegmentoURetornoCNAB240 LerDetalheSegmentoURetornoCNAB240(string registro);
        public abstract DetalheRetorno LerDetalheRetornoCNAB240(DetalheRetorno detalhe, string registro);
        public abstract OcorrenciaRetornoBoleto RetornarEnumOcorrenciaBoleto(int codOcorrencia);

        #endregion Retorno

        #region Remessa de Pagamento

        /// <summary>
        /// What the payment writer's arguments don't carry, kept for the file being written: the
        /// agreement and the paying company of the file header, the current batch number and the
        /// value of the batch so far. Like Banco_Ailos's counters, they serve one file at a time.
        /// </summary>
        private string numeroConvenioPagamento;
        private Cedente cedentePagamento;
        /// <summary>
        /// Starts at 0 and is reset by the file header. Each batch header increments it before
        /// writing, so the first batch is numbered 1, and every line built by InicioLinhaPagamento
        /// carries its current value.
        /// </summary>
        private int loteRemessaPagamento = 0;
        /// <summary>
        /// Cleared by each batch header, increased by each detail's ValorPagamento and written by
        /// GerarTrailerLoteRemessa, so it holds the sum of the current batch only.
        /// </summary>
        private decimal valorLoteRemessaPagamento = 0;

        /// <summary>
        /// Checks every payment without stopping at the first problem, gathering each payment's
        /// problems into one line of mensagem. The problems are a failing Valida, a missing barcode
        /// and digitable line for segment J, a missing favorecido bank, agency or account for other
        /// segments, and a value of zero or less. Returns true only when no payment collected a
        /// problem, and an empty list gives true with an empty mensagem.
        /// </summary>
        public virtual bool ValidarRemessaPagamento(TipoArquivo tipoArquivo, string numeroConvenio, IBanco banco, Cedente cedente, Pagamentos pagamentos, int numeroArquivoRemessa, out string mensagem)
        {
            try
            {
                var erros = new StringBuilder();
                for (int i = 0; i < pagamentos.Count; i++)
                {
                    var pagamento = pagamentos[i];
                    var faltas = new List<string>();
                    try
                    {
                        // Catching here turns a failing Valida into one more listed problem, so
                        // the later checks still run for this payment.
                        pagamento.Valida();
                    }
                    catch (Exception ex)
                    {
                        faltas.Add(ex.Message);
                    }

                    // Any segment other than J is checked as a credit to an account, which needs a
                    // favorecido with bank, agency and account.
                    if (pagamento.Segmento == "J")
                    {
                        if (string.IsNullOrEmpty(pagamento.CodigoBarra.Codigo) && string.IsNullOrEmpty(pagamento.LinhaDigitavel))
                            faltas.Add("Código de barras ou linha digitável não informado");
                    }
                    else if (pagamento.Favorecido == null || string.IsNullOrEmpty(pagamento.Favorecido.CodigoBanco) ||
                             string.IsNullOrEmpty(pagamento.Favorecido.Agencia) || string.IsNullOrEmpty(pagamento.Favorecido.Conta))
                        faltas.Add("Banco, agência ou conta do favorecido não informado");

                    if (pagamento.ValorPagamento <= 0)
                        faltas.Add("Valor do pagamento não informado");

                    // Example line: "Pagamento 2 (PAG2): Valor do pagamento não informado."
                    // Numbering is 1-based and several problems are joined with "; ".
                    if (faltas.Count > 0)
                        erros.AppendLine("Pagamento " + (i + 1) + " (" + pagamento.NumeroDocumento + "): " + string.Join("; ", faltas) + ".");
                }

                mensagem = erros.ToString();
                return mensagem.Length == 0;
            }
            catch (Exception ex)
            {
                // An exception not caught per payment, such as one from a null list, comes out
                // wrapped with this message and the original as inner exception.
                throw new Exception("Erro ao validar a remessa de pagamento.", ex);
            }
        }

        /// <summary>
        /// Builds the file header: bank code, batch 0000 and record type 0, then the paying
        /// company's block from EmpresaPagamento, the bank's name, the remessa flag, the creation
        /// date and time, and the file number in six columns.
        /// </summary>
        public virtual string GerarHeaderRemessaPagamento(string numeroConvenio, Cedente cedente, TipoArquivo tipoArquivo, int numeroArquivoRemessa)
        {
            try
            {
                // EmpresaPagamento reads these stored values for this header and for every later
                // batch header, so this header has to be built first. Resetting the batch counter
                // starts the file's batches again at 1.
                numeroConvenioPagamento = numeroConvenio;
                cedentePagamento = cedente;
                loteRemessaPagamento = 0;
                // Date and time come from a single reading of the clock, so both fields describe
                // the same instant.
                DateTime agora = DateTime.Now;

                // 3 + 4 + 1 + 9 + 85 + 30 + 10 + 1 + 8 + 6 + 6 + 3 + 5 + 69 = 240 columns.
                return Utils.SubstituiCaracteresEspeciais(
                            Utils.FormatCode(Codigo.ToString(), 3) +
                            "0000" +
                            "0" +
                            new string(' ', 9) +
                            EmpresaPagamento() +
                            Texto(Nome, 30) +
                            new string(' ', 10) +
                            "1" + // remessa
                            agora.ToString("ddMMyyyy") +
                            agora.ToString("HHmmss") +
                            Numero(numeroArquivoRemessa.ToString(), 6) +
                            "089" + // versão do layout
                            "00000" + // densidade
                            new string(' ', 69));
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar HEADER DE ARQUIVO da remessa de pagamento.", ex);
            }
        }

        /// <summary>
        /// Opens the next batch. Its forma de lançamento comes from this one payment, and every
        /// detail written until the next batch header shares it.
        /// </summary>
        public virtual string GerarHeaderLotePagamento(Pagamento pagamento, int numeroRegistro, TipoArquivo tipoArquivo)
        {
            try
            {
                // Incrementing before the line is built makes this header, and every detail and
                // trailer after it, carry the new batch number.
                loteRemessaPagamento++;
                valorLoteRemessaPagamento = 0;

                // Forma de lançamento: 01 crédito em conta deste banco, 41 TED para outro banco,
                // 30 título deste banco, 31 título de outro banco.
                string formaLancamento;
                // For a title, the first three columns of its barcode are compared with this
                // bank's code in three columns. For a transfer, the favorecido's bank code is
                // compared with Codigo after conversion by Utils.ToInt64.
                if (pagamento.Segmento == "J")
                    formaLancamento = CodigoBarraPagamento(pagamento).Substring(0, 3) == Utils.FormatCode(Codigo.ToString(), 3) ? "30" : "31";
                else
                    formaLancamento = Utils.ToInt64(pagamento.Favorecido.CodigoBanco) == Codigo ? "01" : "41";

                // 8 + 1 + 2 + 2 + 3 + 1 + 85 + 40 + 80 (endereço da empresa, que nenhuma classe
                // guarda) + 8 + 10 = 240 columns.
                return Utils.SubstituiCaracteresEspeciais(
                            InicioLinhaPagamento("1") +
                            "C" +
                            "20" + // pagamento a fornecedores
                            formaLancamento +
                            "045" + // versão do layout do lote
                            " " +
                            EmpresaPagamento() +
                            new string(' ', 40) + // mensagem
                            new string(' ', 30) + "00000" + new string(' ', 35) + "00000000" + new string(' ', 2) +
                            new string(' ', 18));
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar HEADER DE LOTE da remessa de pagamento.", ex);
            }
        }

        /// <summary>
        /// Builds one detail line under the current batch number. Segment J writes a title payment
        /// from its barcode, and any other segment writes segment A, a credit that needs Favorecido
        /// set.
        /// </summary>
        public virtual string GerarDetalheRemessaPagamento(Pagamento pagamento, int numeroRegistro, TipoArquivo tipoArquivo)
        {
            try
            {
                // Adding before the segment is chosen counts both J and A payments in the batch
                // value that GerarTrailerLoteRemessa writes.
                valorLoteRemessaPagamento += pagamento.ValorPagamento;

                if (pagamento.Segmento == "J")
                {
                    // Segmento J: 14 + 3 + 44 + 30 + 8 + 15 + 15 + 15 + 8 + 15 + 15 + 20 + 20 + 2 +
                    // 16 = 240 columns.
                    return Utils.SubstituiCaracteresEspeciais(
                                InicioDetalhePagamento(numeroRegistro, "J") +
                                "0" + "00" +
                                CodigoBarraPagamento(pagamento) +
                                Texto(pagamento.Cedente.Nome, 30) +
                                Data(pagamento.DataVencimento) +
                                Valor(pagamento.ValorPagamento, 15) +
                                Valor(pagamento.ValorDesconto, 15) +
                                Valor(pagamento.JurosMora, 15) +
                                Data(pagamento.DataPagamento) +
                                Valor(pagamento.ValorPagamento, 15) +
                                new string('0', 15) +
                                Texto(pagamento.NumeroDocumento, 20) +
                                Texto(pagamento.NossoNumero, 20) +
                                "09" +
                                new string(' ', 16));
                }

                // Segmento A: 14 + 3 + 3 + 5 + 1 + 12 + 1 + 1 + 30 + 20 + 8 + 3 + 15 + 15 + 20 + 8 +
                // 15 + 40 + 12 + 1 + 10 = 240 columns.
                var favorecido = pagamento.Favorecido;
                // The câmara uses the same numeric comparison as the batch header's forma de
                // lançamento, so the two agree for a given favorecido.
                return Utils.SubstituiCaracteresEspeciais(
                            InicioDetalhePagamento(numeroRegistro, "A") +
                            "0" + "00" +
                            (Utils.ToInt64(favorecido.CodigoBanco) == Codigo ? "000" : "018") + // câmara: mesmo banco ou TED
                            Numero(favorecido.CodigoBanco, 3) +
                            Numero(favorecido.Agencia, 5) +
                            Numero(favorecido.DigitoAgencia, 1) +
                            Numero(favorecido.Conta, 12) +
                            Numero(favorecido.DigitoConta, 1) +
                            " " +
                            Texto(favorecido.Nome, 30) +
                            Texto(pagamento.NumeroDocumento, 20) +
                            Data(pagamento.DataPagamento) +
                            "BRL" +
                            new string('0', 15) +
                            Valor(pagamento.ValorPagamento, 15) +
                            new string(' ', 20) +
                            new string('0', 8) +
                            new string('0', 15) +
                            new string(' ', 40) +
                            new string(' ', 12) +
                            "0" +
                            new string(' ', 10));
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar DETALHE da remessa de pagamento.", ex);
            }
        }

        /// <summary>
        /// Builds the J-52 complement of a title payment. The file's paying company, stored by the
        /// file header, is the pagador, the payment's Cedente is the beneficiary and its Avalista
        /// is the sacador. The caller's numeroRegistro goes into the same columns as in a detail.
        /// </summary>
        public virtual string GerarDetalheSegmentoRemessaPagamento(Pagamento pagamento, int numeroRegistro)
        {
            try
            {
                // Segmento J-52: 14 + 1 + 2 + 2 + 56 (pagador) + 56 (beneficiário) + 56 (sacador) +
                // 53 = 240 columns.
                return Utils.SubstituiCaracteresEspeciais(
                            InicioDetalhePagamento(numeroRegistro, "J") +
                            " " + "00" + "52" +
                            InscricaoENome(cedentePagamento) +
                            InscricaoENome(pagamento.Cedente) +
                            InscricaoENome(pagamento.Avalista) +
                            new string(' ', 53));
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar SEGMENTO J-52 da remessa de pagamento.", ex);
            }
        }

        /// <summary>
        /// Fecha um lote antes do próximo. numeroRegistro é o número que o próximo detalhe teria,
        /// então o lote tem o header, numeroRegistro - 1 detalhes e este trailer.
        /// </summary>
        public virtual string GerarTrailerLoteRemessa(int numeroRegistro)
        {
            // Example: after a header and two details the next detail number is 3, so the trailer
            // counts 4 records and writes the value summed since the batch header.
            return TrailerLotePagamento(numeroRegistro + 1, valorLoteRemessaPagamento);
        }

        /// <summary>
        /// Writes the same batch trailer, but with numeroRegistro taken as the count and the
        /// caller's total instead of the running value. The batch number still comes from the
        /// counter.
        /// </summary>
        public virtual string GerarTrailerRemessaPagamentoLote(int numeroRegistro, decimal valorTotal)
        {
            return TrailerLotePagamento(numeroRegistro, valorTotal);
        }

        /// <summary>
        /// File trailer: batch 9999 and record type 9, then numeroLote and numeroRegistro in that
        /// order as six-digit counts, followed by six zeros.
        /// </summary>
        public virtual string GerarTrailerLoteRemessaPagamento(int numeroRegistro, int numeroLote)
        {
            // 3 + 4 + 1 + 9 + 6 + 6 + 6 + 205 = 240 columns.
            return Utils.FormatCode(Codigo.ToString(), 3) +
                   "9999" +
                   "9" +
                   new string(' ', 9) +
                   Numero(numeroLote.ToString(), 6) +
                   Numero(numeroRegistro.ToString(), 6) +
                   new string('0', 6) +
                   new string(' ', 205);
        }

        /// <summary>
        /// Shared by both batch trailers. It writes record type 5 under the current batch number,
        /// the record count, the value in 18 columns with two implied decimals, and zeros for the
        /// remaining numeric fields.
        /// </summary>
        private string TrailerLotePagamento(int quantidadeRegistros, decimal valor)
        {
            try
            {
                // 8 + 9 + 6 + 18 + 18 + 6 + 165 + 10 = 240 columns.
                return InicioLinhaPagamento("5") +
                       new string(' ', 9) +
                       Numero(quantidadeRegistros.ToString(), 6) +
                       Valor(valor, 18) +
                       new string('0', 18) +
                       new string('0', 6) +
                       new string(' ', 165) +
                       new string(' ', 10);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar TRAILER DE LOTE da remessa de pagamento.", ex);
            }
        }

        /// <summary>
        /// Banco, lote corrente e tipo de registro: as 8 primeiras colunas das linhas de um lote.
        /// </summary>
        private string InicioLinhaPagamento(string tipoRegistro)
        {
            // The batch number is read at call time, so a line belongs to whichever batch header
            // was generated last.
            return Utils.FormatCode(Codigo.ToString(), 3) + Numero(loteRemessaPagamento.ToString(), 4) + tipoRegistro;
        }

        private string InicioDetalhePagamento(int numeroRegistro, string segmento)
        {
            // Adds the five-digit sequence number and the segment letter, giving the 14 columns
            // that start every detail.
            return InicioLinhaPagamento("3") + Numero(numeroRegistro.ToString(), 5) + segmento;
        }

        /// <summary>
        /// Colunas 18 a 102 dos headers: inscrição, convênio, agência, conta e nome da empresa do arquivo.
        /// </summary>
        private string EmpresaPagamento()
        {
            // Reads the state stored by GerarHeaderRemessaPagamento. If no file header was built
            // on this instance, cedentePagamento is null and this throws, and the calling header
            // wraps the error.
            var conta = cedentePagamento.ContaBancaria;
            // The widths 1 + 14 + 20 + 5 + 1 + 12 + 1 + 1 + 30 add up to the 85 columns counted in
            // both headers.
            return TipoInscricao(cedentePagamento.CPFCNPJ) +
                   Numero(cedentePagamento.CPFCNPJ, 14) +
                   Texto(numeroConvenioPagamento, 20) +
                   Numero(conta.Agencia, 5) +
                   Numero(conta.DigitoAgencia, 1) +
                   Numero(conta.Conta, 12) +
                   Numero(conta.DigitoConta, 1) +
                   " " +
                   Texto(cedentePagamento.Nome, 30);
        }

        /// <summary>
        /// Tipo de inscrição, inscrição (15) e nome (40) de uma parte do segmento J-52; zeros e
        /// brancos quando não há a parte.
        /// </summary>
        private static string InscricaoENome(Cedente parte)
        {
            // A missing party still takes 1 + 15 + 40 = 56 columns, so the J-52 line keeps its
            // length.
            if (parte == null)
                return "0" + new string('0', 15) + new string(' ', 40);
            return TipoInscricao(parte.CPFCNPJ) + Numero(parte.CPFCNPJ, 15) + Texto(parte.Nome, 40);
        }

        /// <summary>
        /// 1 para CPF (11 dígitos), 2 para CNPJ.
        /// </summary>
        private static string TipoInscricao(string cpfcnpj)
        {
            // Only the length is checked, as given: null or any length other than 11 gives 2.
            return cpfcnpj != null && cpfcnpj.Length == 11 ? "1" : "2";
        }

        /// <summary>
        /// O código de barras do título: o informado, ou o montado da linha digitável de 47
        /// dígitos (banco e moeda, DV geral, fator e valor, e os três campos sem seus dígitos).
        /// </summary>
        private static string CodigoBarraPagamento(Pagamento pagamento)
        {
            // An informed barcode takes precedence over the digitable line.
            if (!string.IsNullOrEmpty(pagamento.CodigoBarra.Codigo))
                return pagamento.CodigoBarra.Codigo;

            // Removing the mask's dots and spaces leaves the 47 digits the indices below assume.
            string linha = pagamento.LinhaDigitavel.Replace(".", "").Replace(" ", "");
            // Indices 9, 20 and 31 are the check digits of the three fields and are dropped. The
            // pieces are 4 + 1 + 14 + 5 + 10 + 10 = 44 digits, with the general check digit (index
            // 32) back in fifth place and the factor and value (indices 33 to 46) right after it.
            return linha.Substring(0, 4) + linha.Substring(32, 1) + linha.Substring(33, 14) +
                   linha.Substring(4, 5) + linha.Substring(10, 10) + linha.Substring(21, 10);
        }

        private static string Texto(string texto, int tamanho)
        {
            // Fills with spaces. Numero differs only in filling with zeros and in the last flag
            // passed to Utils.FitStringLength.
            return Utils.FitStringLength(texto, tamanho, tamanho, ' ', 0, true, true, false);
        }

        private static string Numero(string numero, int tamanho)
        {
            return Utils.FitStringLength(numero, tamanho, tamanho, '0', 0, true, true, true);
        }

        /// <summary>
        /// Valor com duas decimais implícitas: 123.45 sai "...12345".
        /// </summary>
        private static string Valor(decimal valor, int tamanho)
        {
            // The "0.00" format in invariant culture always writes a point, so the Replace finds
            // it whatever the machine's culture. Example: 150.75 becomes "15075" before fitting to
            // the width.
            return Numero(valor.ToString("0.00", CultureInfo.InvariantCulture).Replace(".", ""), tamanho);
        }

        private static string Data(DateTime data)
        {
            // DateTime.MinValue, the default of an unset DateTime property, writes as eight zeros.
            // Any other date is written as day, month and year, so 10/03/2025 gives "10032025".
            return data == DateTime.MinValue ? "00000000" : data.ToString("ddMMyyyy");
        }

        #endregion Remessa de Pagamento
    }
}
