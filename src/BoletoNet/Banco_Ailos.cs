/*
 * Handles boletos for bank code 85: it builds the barcode and the typed line from the amount, the
 * due-date factor, the agreement, the account, part of the nosso número and the wallet. It also
 * writes the fixed-width 240-column remittance records and reads T and U segments from return
 * files. The remittance writers share four instance counters that each record writer increments
 * and the two trailers print. The trailer totals are right only when every header and segment of a
 * file comes from the same instance before the trailers are requested. On the return side,
 * LerDetalheRetornoCNAB240 picks the T or U reader from the segment letter and copies their values
 * onto the caller's detail.
 */
using System;
using Microsoft.VisualBasic;

namespace BoletoNet
{
    internal class Banco_Ailos : AbstractBanco, IBanco
    {
        /// <summary>
        /// File-wide record count printed by GerarTrailerRemessa. The file header adds two, and
        /// each batch header, P, Q, R and S segment and batch trailer adds one. The file trailer
        /// adds nothing.
        /// </summary>
        private decimal qtdRegistro = 0;
        /// <summary>
        /// Records in the batch: the batch header, every P, Q, R and S segment, and the batch
        /// trailer. It is printed by GerarTrailerLoteRemessa.
        /// </summary>
        private decimal qtdRegistroNoLote = 0;
        /// <summary>
        /// Number of batches, incremented only by GerarTrailerLoteRemessa and printed in the file
        /// trailer.
        /// </summary>
        private Int32 qtdLote = 0;
        /// <summary>
        /// Running sum of ValorBoleto over every segment P written, printed as the batch amount in
        /// the batch trailer.
        /// </summary>
        private Decimal valorTotalBoletos = 0;

        /// <summary>
        /// Codigo is the leading field of every remittance record and the bank prefix of the
        /// barcode and typed line. Where it is fitted with '0' to three characters, 85 becomes 085.
        /// </summary>
        internal Banco_Ailos()
        {
            this.Codigo = 85;
            this.Digito = 0;
            this.Nome = "Banco Ailos";
        }

        private int CalculaDVCodBarras()
        {
            return 1;
        }

        /// <summary>
        /// Valida os dados antes da geração do arquivo de remessa
        /// </summary>
        /// <param name="boleto"></param>
        public override void ValidaBoleto(Boleto boleto)
        {
            // Aceita qualquer tamanho de carteira

            if (Utils.ToInt64(boleto.NossoNumero) == 0)
                throw new NotImplementedException("Nosso número inválido");

            // Reaching this line requires a nosso número that converts to a nonzero number. An
            // unset DataProcessamento is the DateTime default, which formats as 01/01/0001, and it
            // is replaced with the current time.
            if (boleto.DataProcessamento.ToString("dd/MM/yyyy") == "01/01/0001")
                boleto.DataProcessamento = DateTime.Now;

            // DataDocumento gets the same default-to-now treatment as DataProcessamento.
            if (boleto.DataDocumento.ToString("dd/MM/yyyy") == "01/01/0001")
                boleto.DataDocumento = DateTime.Now;

            // Both builders take nine characters of NossoNumero starting at index 8, so it must be
            // at least 17 characters long or Substring throws. Running them here leaves
            // CodigoBarra.Codigo and LinhaDigitavel filled once validation passes.
            FormataCodigoBarra(boleto);
            FormataLinhaDigitavel(boleto);
        }

        public override void FormataNumeroDocumento(Boleto boleto)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        public override void FormataNossoNumero(Boleto boleto)
        {
        }

        /// <summary>
        /// Builds the barcode by concatenating fixed-width fields. It first joins every field
        /// except the check digit, computes that digit with Calcula11, and then rebuilds the string
        /// with the digit inserted.
        /// </summary>
        public override void FormataCodigoBarra(Boleto boleto)
        {
            // The bank code is fitted to three characters.
            string bancoCódigo = Utils.FormatCode(this.Codigo.ToString(), 3);
            // The currency code is the constant 9.
            string bancoMoeda = "9";
            // The due-date factor comes from AbstractBanco.FatorVencimento and is used as
            // produced, with no padding here.
            string bancoFatorVencimento = AbstractBanco.FatorVencimento(boleto).ToString();
            // "f" gives two decimals, and both possible separators are stripped, so the result
            // does not depend on the culture's decimal mark. For example, 123.45 becomes "12345",
            // which is then fitted to ten characters.
            string bancoValorBoleto = Utils.FormatCode(boleto.ValorBoleto.ToString("f").Replace(",", "").Replace(".", ""), 10);
            string bancoConvenio = Utils.FormatCode(boleto.Cedente.Convenio.ToString(), 6);
            // The account number and its digit are joined before fitting to eight characters. A
            // longer combined value is left to Utils.FormatCode.
            string bancoConta = Utils.FormatCode(boleto.Cedente.ContaBancaria.Conta + boleto.Cedente.ContaBancaria.DigitoConta, 8);
            // This takes zero-based characters 8 through 16 of the nosso número, which is its last
            // nine characters when it has exactly 17.
            string bancoNossoNumero = boleto.NossoNumero.Substring(8, 9);
            string bancoCarteira = Utils.FormatCode(boleto.Carteira, 2);

            // Holds the barcode fields in final order without the check digit, which is the input
            // the check digit is computed over.
            var bancoCampoLivre = String.Format("{0}{1}{2}{3}{4}{5}{6}{7}",
                                                bancoCódigo,
                                                bancoMoeda,
                                                bancoFatorVencimento,
                                                bancoValorBoleto,
                                                bancoConvenio,
                                                bancoConta,
                                                bancoNossoNumero,
                                                bancoCarteira);

            // Calcula11 always yields a single digit from 1 to 9, so the barcode length does not
            // change with its value.
            string bancoCampoLivreDV = this.Calcula11(bancoCampoLivre).ToString();

            // The check digit goes right after the bank code and currency, at zero-based index 4.
            // The other fields keep the same order as in the string it was computed over.
            boleto.CodigoBarra.Codigo = String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                                                    bancoCódigo,
                                                    bancoMoeda,
                                                    bancoCampoLivreDV,
                                                    bancoFatorVencimento,
                                                    bancoValorBoleto,
                                                    bancoConvenio,
                                                    bancoConta,
                                                    bancoNossoNumero,
                                                    bancoCarteira);


        }

        /// <summary>
        /// Recomputes the same pieces as FormataCodigoBarra instead of reading CodigoBarra.Codigo.
        /// Any change to the field layout in one method must be mirrored in the other, or the typed
        /// line and the barcode will disagree.
        /// </summary>
        public override void FormataLinhaDigitavel(Boleto boleto)
        {
            string bancoCódigo = Utils.FormatCode(this.Codigo.ToString(), 3);
            string bancoMoeda = "9";
            string bancoFatorVencimento = AbstractBanco.FatorVencimento(boleto).ToString();
            string bancoValorBoleto = Utils.FormatCode(boleto.ValorBoleto.ToString("f").Replace(",", "").Replace(".", ""), 10);
            string bancoConvenio = Utils.FormatCode(boleto.Cedente.Convenio.ToString(), 6);
            string bancoConta = Utils.FormatCode(boleto.Cedente.ContaBancaria.Conta + boleto.Cedente.ContaBancaria.DigitoConta, 8);
            string bancoNossoNumero = boleto.NossoNumero.Substring(8, 9);
            string bancoCarteira = Utils.FormatCode(boleto.Carteira, 2);

            var bancoCampoLivre = String.Format("{0}{1}{2}{3}{4}{5}{6}{7}",
                                                bancoCódigo,
                                                bancoMoeda,
                                                bancoFatorVencimento,
                                                bancoValorBoleto,
                                                bancoConvenio,
                                                bancoConta,
                                                bancoNossoNumero,
                                                bancoCarteira);

            // This is the same general check digit as in the barcode, and it becomes the
            // single-digit fourth group of the typed line.
            string bancoCampoLivreDV = this.Calcula11(bancoCampoLivre).ToString();

            // Group 1 is the three-digit code, the currency and the first five agreement
            // characters (nine characters), followed by its own Mod10 digit.
            var bancoCampo_1_5 = bancoCódigo + bancoMoeda + bancoConvenio.Substring(0, 5);
            bancoCampo_1_5 += (AbstractBanco.Mod10(bancoCampo_1_5)).ToString();

            // Group 2 is the last agreement character, the eight account characters and the first
            // nosso número character (ten characters), followed by a Mod10 digit.
            var bancoCampo_6_10 = bancoConvenio.Substring(bancoConvenio.Length - 1, 1) + bancoConta + bancoNossoNumero.Substring(0, 1);
            bancoCampo_6_10 += (AbstractBanco.Mod10(bancoCampo_6_10)).ToString();

            // Group 3 is the remaining eight nosso número characters and the two wallet characters
            // (ten characters), followed by a Mod10 digit.
            var bancoCampo_11_15 = bancoNossoNumero.Substring(1, bancoNossoNumero.Length - 1) + bancoCarteira;
            bancoCampo_11_15 += (AbstractBanco.Mod10(bancoCampo_11_15)).ToString();

            string bancoCampo_16 = bancoCampoLivreDV;
            // Group 5 is the due-date factor followed by the ten-character amount, with no check
            // digit of its own.
            string bancoCampo_17_20 = bancoFatorVencimento + bancoValorBoleto;

            //Criando a linha digitável
            string mascara = "XXXXX.XXXXX XXXXX.XXXXXX XXXXX.XXXXXX X XXXXXXXXXXXXXX";
            // The mask has 47 X positions grouped 10, 11, 11, 1 and 14, matching the group lengths
            // built above. A raw string of another length will not line up with the dots and
            // spaces.
            var linhaDigitavelSemFormatacao = String.Format("{0}{1}{2}{3}{4}",
                                                bancoCampo_1_5,
                                                bancoCampo_6_10,
                                                bancoCampo_11_15,
                                                bancoCampo_16,
                                                bancoCampo_17_20);

            boleto.CodigoBarra.LinhaDigitavel = Utils.Transform(linhaDigitavelSemFormatacao, mascara, 'X');
        }

        /// <summary>
        /// Modulo-11 check digit. Weights run 2 to 9 from the rightmost character leftward and
        /// restart at 2 after 9. For "123": 3×2 + 2×3 + 1×4 = 16, and 16 % 11 = 5, so the digit is
        /// 11 − 5 = 6.
        /// </summary>
        private int Calcula11(string sequencia)
        {
            int j = 2;
            var somatorio = 0;

            //Calculo da soma
            for (int d = sequencia.Length - 1; d >= 0; d--)
            {
                // The input is expected to be all digits. Char.GetNumericValue returns −1 for a
                // non-digit, which would subtract from the sum.
                somatorio += (int)Char.GetNumericValue(sequencia[d]) * j;
                if (++j > 9)
                    j = 2;
            }

            // j is reused here to hold the remainder, which ranges from 0 to 10.
            j = somatorio % 11;

            //Valor do DV
            if ((j == 0) || (j == 1))
            {
                // Remainders 0 and 1 give 1, and remainders 2 to 10 give 9 down to 1. The result
                // is therefore always one digit and never 0.
                return 1;
            }
            else
            {
                return (11 - j);
            }
        }

        #region Remessa
        /// <summary>
        /// Writes the file header record. Its widths are
        /// 3+4+1+9+1+14+20+5+1+12+1+1+30+30+10+1+8+6+6+3+5+20+20+29, which adds up to 240. The
        /// agreement comes from cedente.Convenio, not from the numeroConvenio parameter.
        /// </summary>
        public override string GerarHeaderRemessa(string numeroConvenio, Cedente cedente, TipoArquivo tipoArquivo, int numeroArquivoRemessa, String codOcorrencia, String versaoArquivoRemessa)
        {
            try
            {
                // The CPF/CNPJ and bank identifiers are zero-filled, while names and the agreement
                // are space-filled. The whole line then passes through
                // SubstituiCaracteresEspeciais.
                string header =
                                Utils.SubstituiCaracteresEspeciais(
                                    Utils.FormatCode(this.Codigo.ToString(), "0", 3, true) +
                                    "0000" +
                                    "0" +
                                    new string(' ', 9) +
                                    "2" +
                                    Utils.FitStringLength(cedente.CPFCNPJ, 14, 14, '0', 0, true, true, true) +
                                    Utils.FitStringLength(cedente.Convenio.ToString(), 20, 20, ' ', 0, true, true, false) +
                                    Utils.FitStringLength(cedente.ContaBancaria.Agencia, 5, 5, '0', 0, true, true, true) +
                                    Utils.FitStringLength(cedente.ContaBancaria.DigitoAgencia, 1, 1, '0', 0, true, true, true) +
                                    Utils.FitStringLength(cedente.ContaBancaria.Conta, 12, 12, '0', 0, true, true, true) +
                                    Utils.FitStringLength(cedente.ContaBancaria.DigitoConta, 1, 1, '0', 0, true, true, true) +
                                    " " +
                                    Utils.FitStringLength(cedente.Nome, 30, 30, ' ', 0, true, true, false) +
                                    Utils.FitStringLength(Nome, 30, 30, ' ', 0, true, true, false) +
                                    new string(' ', 10) +
                                    "1" +
                                    DateTime.Now.ToString("ddMMyyyy") +
                                    DateTime.Now.ToString("HHmmss") +
                                    Utils.FitStringLength(numeroArquivoRemessa.ToString(), 6, 6, '0', 0, true, true, true) +
                                    ("087") + // Fixo 087
                                    new string('0', 5) +
                                    new string(' ', 20) +
                                    new string(' ', 20) +
                                    new string(' ', 29));

                // GerarTrailerRemessa does not add to qtdRegistro itself. With this second
                // increment, the total it writes also counts the file trailer record.
                this.qtdRegistro++;
                this.qtdRegistro++;

                return header;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro durante a geração do HEADER DE ARQUIVO do arquivo de REMESSA.", ex);
            }
        }

        /// <summary>
        /// Writes the batch header for batch 0001, the batch number every detail and trailer record
        /// in this class repeats. Unlike the file header, it takes the agreement from the
        /// numeroConvenio parameter.
        /// </summary>
        public override string GerarHeaderLoteRemessa(string numeroConvenio, Cedente cedente, int numeroArquivoRemessa, TipoArquivo tipoArquivo, string versaoLoteRemessa)
        {
            try
            {
                // The fixed part is 191 columns (3+4+1+1+2+2+3+1+1+15+20+5+1+12+1+1+30+40+40+8).
                // The 49-column complement added below brings it to 240.
                string header =
                            Utils.FormatCode(Codigo.ToString(), "0", 3, true) +
                            "0001" +
                            "1" +
                            new string('R', 1) +
                            "01" +
                            new string(' ', 2) +
                            "045" +
                            new string(' ', 1) +
                            "2" +
                            Utils.FitStringLength(cedente.CPFCNPJ, 15, 15, '0', 0, true, true, true) +
                            Utils.FitStringLength(numeroConvenio, 20, 20, ' ', 0, true, true, false) +
                            Utils.FitStringLength(cedente.ContaBancaria.Agencia, 5, 5, '0', 0, true, true, true) +
                            Utils.FitStringLength(cedente.ContaBancaria.DigitoAgencia, 1, 1, '0', 0, true, true, true) +
                            Utils.FitStringLength(cedente.ContaBancaria.Conta, 12, 12, '0', 0, true, true, true) +
                            Utils.FitStringLength(cedente.ContaBancaria.DigitoConta, 1, 1, '0', 0, true, true, true) +
                            " " +
                            Utils.FitStringLength(cedente.Nome, 30, 30, ' ', 0, true, true, false) +
                            new string(' ', 40) +
                            new string(' ', 40) +
                            Utils.FitStringLength(numeroArquivoRemessa.ToString(), 8, 8, '0', 0, true, true, true);

                // The date is captured once here and used in the complement.
                DateTime hoje = DateTime.Now;

                string complemento = hoje.ToString("ddMMyyyy") + new string('0', 8) + new string(' ', 33);

                header = header + complemento;
                // Special-character substitution runs after the complement is added, so it covers
                // the whole record, including the company name.
                header = Utils.SubstituiCaracteresEspeciais(header);

                // The batch header counts both in the file total and in the batch total shown by
                // the batch trailer.
                this.qtdRegistro ++;
                this.qtdRegistroNoLote ++;

                return header;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro durante a geração do HEADER DE LOTE do arquivo de REMESSA.", ex);
            }
        }

        /// <summary>
        /// Writes the P segment, the title data, with the caller's numeroRegistro as its five-digit
        /// sequence. Columns add up to 240 only when DigitoAgencia, DigitoConta and Aceite are one
        /// character each, since they are written without fitting.
        /// </summary>
        public override string GerarDetalheSegmentoPRemessa(Boleto boleto, int numeroRegistro, string numeroConvenio, Cedente cedente)
        {
            string strCamposSegmentoP = string.Empty;
            try
            {
                // Amounts are written as two-decimal digit strings with separators removed and
                // zero-filled to 15. For example, 1500 becomes "150000". The agency and its digit
                // appear twice, once for the account and once in the agency position after the
                // value.
                strCamposSegmentoP = Utils.FormatCode(Codigo.ToString(), "0", 3, true) +
                                           "0001" +
                                           "3" +
                                           Utils.FormatCode(numeroRegistro.ToString(), "0", 5, true) +
                                           "P" +
                                           " " +
                                           "01" +
                                           Utils.FormatCode(cedente.ContaBancaria.Agencia, "0", 5, true) +
                                           cedente.ContaBancaria.DigitoAgencia +
                                           Utils.FormatCode(cedente.ContaBancaria.Conta, "0", 12, true) +
                                           cedente.ContaBancaria.DigitoConta +
                                           " " +
                                           Utils.FormatCode(boleto.NossoNumero, " ", 20) +
                                           "1" + // carteira simples 
                                           "1" + // cadastrada
                                           "1" + // com registro
                                           "2" + // eletrônica
                                           "2" + // emissão do cliente
                                           Utils.FormatCode(boleto.NumeroDocumento, " ", 15) +
                                           boleto.DataVencimento.ToString("ddMMyyyy") +
                                           Utils.FormatCode(boleto.ValorBoleto.ToString("0.00").Replace(",", "").Replace(".", ""), "0", 15, true) +         // Valor Titulo
                                           Utils.FormatCode(cedente.ContaBancaria.Agencia, "0", 5, true) +
                                           cedente.ContaBancaria.DigitoAgencia +
                                           boleto.EspecieDocumento.Codigo.ToString("00") +
                                           boleto.Aceite +
                                           (boleto.DataProcessamento.ToString("ddMMyyyy") == "01010001" ? DateTime.Now.ToString("ddMMyyyy") : boleto.DataProcessamento.ToString("ddMMyyyy")) + //data emissão
                                           (boleto.JurosMora > 0 ? "1" : "3") +                         // Cód juros de mora  1=Valor por dia // 3=Isento
                                           (boleto.DataJurosMora.ToString("ddMMyyyy") == "01010001" ? "00000000" : boleto.DataJurosMora.ToString("ddMMyyyy")) +
                                           Utils.FormatCode(boleto.JurosMora.ToString("0.00").Replace(",", "").Replace(".", ""), "0", 15, true) +       //1 - Valor Juros de Mora / Valor Mora / Mensalidade 
                                           (boleto.ValorDesconto > 0 ? "1" : "0") +                         // 0 = Nâo concede desconto
                                           "00000000" + // Data de desconto
                                           Utils.FormatCode(boleto.ValorDesconto.ToString("0.00").Replace(",", "").Replace(".", ""), "0", 15, true) +                    // Valor Desconto 1
                                           Utils.FormatCode(boleto.IOF.ToString("0.00").Replace(",", "").Replace(".", ""), "0", 15, true) +                              // Valor do IOF 
                                           Utils.FormatCode(boleto.Abatimento.ToString("0.00").Replace(",", "").Replace(".", ""), "0", 15, true) +                // Valor do abatimento
                                           Utils.FormatCode("", " ", 25) +
                                           (boleto.DiasProtesto > 0 ? "1" : "3") +      //Código para protesto 1=dias corridos 2=dias uteis 3=não protestar
                                           boleto.DiasProtesto.ToString("00") +                         // Número de Dias para protesto
                                           "2" + // Código para Baixa/Devolução: 1 = Baixar / Devolver // 2 = Não Baixar / Não Devolver
                                           Utils.FormatCode("", "0", 3) +  // Número de dias para Baixa / Devolução: (Preenchimento para Banco = 000)
                                           boleto.Moeda.ToString("00") + // Código da Moeda
                                           Utils.FormatCode("", "0", 10, true) + // Número do Contrato
                                           "2"; //Tipo de pagamento

                // Each P segment adds one record to both counters and adds its value to the batch
                // amount. Q, R and S add only to the counters.
                qtdRegistro++;
                qtdRegistroNoLote ++;
                valorTotalBoletos += boleto.ValorBoleto;

                return strCamposSegmentoP;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar SEGMENTO P do arquivo de remessa.", ex);
            }
        }

        /// <summary>
        /// Writes the Q segment with payer data. The name, address, district and city must not be
        /// null, since ToUpper is called on them; a failure is wrapped by the catch below.
        /// </summary>
        public override string GerarDetalheSegmentoQRemessa(Boleto boleto, int numeroRegistro, TipoArquivo tipoArquivo)
        {
            try
            {
                string sacadoNome = boleto.Sacado.Nome.ToUpper();
                string endereco = boleto.Sacado.Endereco.End.ToUpper();
                string bairro = boleto.Sacado.Endereco.Bairro.ToUpper();
                string cidade = boleto.Sacado.Endereco.Cidade.ToUpper();
                // Truncating to each field width before padding ensures FormatCode only ever pads:
                // 40 characters for the name and address, 15 for the district and city.
                sacadoNome = sacadoNome.Length > 40 ? sacadoNome.Substring(0, 40) : sacadoNome;
                endereco = endereco.Length > 40 ? endereco.Substring(0, 40) : endereco;
                bairro = bairro.Length > 15 ? bairro.Substring(0, 15) : bairro;
                cidade = cidade.Length > 15 ? cidade.Substring(0, 15) : cidade;
 
                // The inscription type is 1 when CPFCNPJ has exactly 11 characters and 2
                // otherwise. CEP and UF go in unformatted, so the 240 columns hold only for an
                // eight-character CEP and a two-character UF. The city skips
                // RemoverCaracteresEspeciais but still passes through the outer substitution.
                string strCamposSegmentoQ = Utils.SubstituiCaracteresEspeciais(
                                            Utils.FormatCode(Codigo.ToString(), "0", 3, true) +
                                            "0001" +
                                            "3" +
                                            Utils.FormatCode(numeroRegistro.ToString(), "0", 5, true) +
                                            "Q" +
                                            " " +
                                            "01" +
                                            (boleto.Sacado.CPFCNPJ.Length == 11 ? "1" : "2") +
                                            Utils.FormatCode(boleto.Sacado.CPFCNPJ, "0", 15, true) +
                                            Utils.FormatCode(Lansazo.Framework.Util.TextoHelper.RemoverCaracteresEspeciais(sacadoNome), " ", 40) +
                                            Utils.FormatCode(Lansazo.Framework.Util.TextoHelper.RemoverCaracteresEspeciais(endereco), " ", 40) +
                                            Utils.FormatCode(Lansazo.Framework.Util.TextoHelper.RemoverCaracteresEspeciais(bairro), " ", 15) +
                                            boleto.Sacado.Endereco.CEP +
                                            Utils.FormatCode(cidade, " ", 15) +
                                            boleto.Sacado.Endereco.UF +
                                            "0" +   // Tipo de Inscrição do Sacador/Avalista
                                            Utils.FormatCode("", "0", 15) + // Número de Inscrição do Sacador/Avalista
                                            Utils.FormatCode("", " ", 40) + // Nome do Sacador / Avalista
                                            "000" + //Banco Correspondente
                                            Utils.FormatCode("", " ", 28)); // nosso número correspondente bancario

                // The Q segment adds one record to the file and batch counts.
                this.qtdRegistro ++;
                this.qtdRegistroNoLote ++;

                return strCamposSegmentoQ;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar SEGMENTO Q do arquivo de remessa.", ex);
            }
        }

        /// <summary>
        /// Writes the R segment. After the 14-column prefix it zero-fills 48 columns and writes "2"
        /// as the fine code.
        /// </summary>
        public override string GerarDetalheSegmentoRRemessa(Boleto boleto, int numeroRegistroDetalhe, TipoArquivo tipoArquivo)
        {
            try
            {
                // The prefix and zero filler together take 66 columns.
                string strCamposSegmentoR =
                                        Utils.FormatCode(Codigo.ToString(), "0", 3, true) +
                                        "0001" +
                                        "3" +
                                        Utils.FormatCode(numeroRegistroDetalhe.ToString(), "0", 5, true) +
                                        "R" +
                                        " " +
                                        "01" +
                                        Utils.FormatCode("", "0", 48) + // neste campo não é utilizado por este banco
                                        "2";

                // This part adds 8+15+10+40+40+61 = 174 columns, for 240 in total. DataMulta is
                // written as is, with no default substitution. PercMulta goes in as a two-decimal
                // digit string zero-filled to 15, so 2 becomes "200".
                strCamposSegmentoR +=
                                        boleto.DataMulta.ToString("ddMMyyyy") +
                                        Utils.FormatCode(boleto.PercMulta.ToString("0.00").Replace(",", "").Replace(".", ""), "0", 15, true) +
                                        Utils.FormatCode("", " ", 10) +
                                        Utils.FormatCode("", " ", 40) + // mensagem para o sacado segmento antigo
                                        Utils.FormatCode("", " ", 40) + // mensagem para o sacado segmento novo
                                        Utils.FormatCode("", " ", 61);  // 5.7.15.18.1 - Caso Indicador de Mensagem = 5, informar as instruções de pagamento dos bolos 5.7.15.18 atenção os campos 5.7.15.18 e 5.7.15.19 tem que estar em branco.

                // The R segment adds one record to the file and batch counts.
                this.qtdRegistro ++;
                this.qtdRegistroNoLote ++;

                return strCamposSegmentoR;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar SEGMENTO R do arquivo de remessa.", ex);
            }
        }

        /// <summary>
        /// Writes an S segment that carries no boleto data: 3+4+1+5+1+1+3 prefix columns plus 222
        /// blanks give 240.
        /// </summary>
        public override string GerarDetalheSegmentoSRemessa(Boleto boleto, int numeroRegistroDetalhe, TipoArquivo tipoArquivo)
        {
            try
            {
                // PadLeft gives the sequence number five digits when it is shorter. A longer value
                // is left as is.
                string strCamposSegmentoS =
                                Utils.FormatCode(Codigo.ToString(), "0", 3, true) +
                                "0001" + "3" +
                                numeroRegistroDetalhe.ToString().PadLeft(5, '0') +
                                "S" +
                                " " +
                                "013" +
                                Utils.FormatCode("", " ", 222);

                // The S segment adds one record to the file and batch counts.
                this.qtdRegistro ++;
                this.qtdRegistroNoLote ++;

                return strCamposSegmentoS;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar SEGMENTO Q do arquivo de remessa.", ex);
            }
        }

        /// <summary>
        /// Writes the batch trailer. qtdTitulo is printed as passed, not derived from the counters.
        /// </summary>
        public override string GerarTrailerLoteRemessa(int numeroRegistro, int qtdTitulo)
        {
            try
            {
                // The counters are incremented before the record is built, so the record count
                // printed below already includes this trailer. This is the only place the batch
                // count grows.
                this.qtdLote++;
                this.qtdRegistro++;
                this.qtdRegistroNoLote++;



                // Batch trailer, 240 columns: 3 + 4 + 1 + 9 + 6 + 6 + 17 + 6 + 17 + 6 + 17 + 6 +
                // 17 + 8 + 117. The record count covers the batch header, every P, Q, R and S
                // segment and this trailer. The value is the ValorBoleto sum from segment P with two
                // decimals and separators removed.
                string strTrailler =  Utils.FormatCode(Codigo.ToString(), "0", 3, true) +
                                        "0001" +
                                        "5" +
                                        Utils.FormatCode("", " ", 9) +
                                        Utils.FormatCode(this.qtdRegistroNoLote.ToString(), "0", 6, true) +
                                        Utils.FormatCode(qtdTitulo.ToString(), "0", 6, true) +
                                        Utils.FormatCode(valorTotalBoletos.ToString("0.00").Replace(",", "").Replace(".", ""), "0", 17, true) +
                                        Utils.FormatCode("","0",6) +   //Quantidade de Títulos em Cobrança                                                            
                                        Utils.FormatCode("", "0", 17) + //Valor Total dos Títulos em carteiras                                        
                                        Utils.FormatCode("", "0", 6) + //Quantidade Títulos em Cobrança                                        
                                        Utils.FormatCode("", "0", 17) + //Valor Total
                                        Utils.FormatCode("", "0", 6) + //Quantidade Títulos em Cobrança                                        
                                        Utils.FormatCode("", " ", 17) + //Valor Total dos Títulos                                        
                                        Utils.FormatCode("", " ", 8) +
                                        Utils.FormatCode("", " ", 117); //Complemento exclusivo para a FEBRABAN

                return strTrailler;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar Trailer de Lote do arquivo de remessa.", ex);
            }
        }

        /// <summary>
        /// Writes the file trailer: 3+4+1+9+6+6+6+205 = 240 columns, with the batch count and the
        /// file-wide record count accumulated by the earlier writers. It does not change any
        /// counter.
        /// </summary>
        public override string GerarTrailerRemessa(int numeroRegistro, TipoArquivo tipoArquivo, Decimal vltitulostotal)
        {
            try
            {
                string strTrailler =  Utils.FormatCode(Codigo.ToString(), "0", 3, true) +
                                        "9999" +
                                        "9" +
                                        Utils.FormatCode("", " ", 9) +
                                        Utils.FormatCode(this.qtdLote.ToString(), "0", 6, true) +
                                        Utils.FormatCode(this.qtdRegistro.ToString(), "0", 6, true) +
                                        Utils.FormatCode("","0",6) +
                                        Utils.FormatCode("", " ", 205);

                return strTrailler;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar Trailer de arquivo de remessa.", ex);
            }
        }
        #endregion

        #region Retorno

        /// <summary>
        /// Reads a T segment using zero-based offsets. A null record returns null. Any parse
        /// failure, including a non-T letter at index 13, is rethrown wrapped with a T-segment
        /// message.
        /// </summary>
        public override DetalheSegmentoTRetornoCNAB240 LerDetalheSegmentoTRetornoCNAB240(string registro)
        {

            DetalheSegmentoTRetornoCNAB240 detalheSegmentoT = null;

            if (registro != null)
            {
                try
                {
                    if (!registro.Substring(13, 1).Equals("T"))
                        throw new Exception("Registro inválido. O detalhe não possuí as características do segmento T.");

                    detalheSegmentoT = new DetalheSegmentoTRetornoCNAB240(registro);

                    // Detalhe tipo T (Dados do Titulo)
                    detalheSegmentoT.CodigoBanco = Convert.ToInt32(registro.Substring(0, 3));
                    // The movement code at offsets 15–16 drives the occurrence enum, and the
                    // enum's description is resolved from it.
                    detalheSegmentoT.idCodigoMovimento = Convert.ToInt32(registro.Substring(15, 2));
                    detalheSegmentoT.EnumOcorrenciaRetorno = RetornarEnumOcorrenciaBoleto(detalheSegmentoT.idCodigoMovimento);
                    detalheSegmentoT.DescricaoOcorrencia = Lansazo.Framework.Util.EnumHelper.RetornaDescricaoEnum(detalheSegmentoT.EnumOcorrenciaRetorno);
                    detalheSegmentoT.Agencia = Convert.ToInt32(registro.Substring(17, 5));
                    detalheSegmentoT.DigitoAgencia = registro.Substring(22, 1);
                    detalheSegmentoT.Conta = Convert.ToInt64(registro.Substring(23, 12));
                    detalheSegmentoT.DigitoConta = registro.Substring(35, 1);
                    // The single character at offset 36 is converted with Utils.ToInt64 instead of
                    // Convert.
                    detalheSegmentoT.DACAgenciaConta = (int)Utils.ToInt64(registro.Substring(36, 1));
                    detalheSegmentoT.NossoNumero = registro.Substring(37, 20).Trim();
                    detalheSegmentoT.CodigoCarteira = Convert.ToInt32(registro.Substring(57, 1));
                    detalheSegmentoT.NumeroDocumento = registro.Substring(58, 15);
                    // A due date of "00000000" leaves DataVencimento at DateTime.MinValue instead
                    // of failing the parse.
                    string dataVencimento = registro.Substring(73, 8);
                    detalheSegmentoT.DataVencimento = DateTime.MinValue;
                    if (dataVencimento != "00000000")
                        detalheSegmentoT.DataVencimento = DateTime.ParseExact(registro.Substring(73, 8), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // Amounts carry two implied decimals. For example, "000000000012345" becomes
                    // 123.45.
                    detalheSegmentoT.ValorTitulo = Convert.ToDecimal(registro.Substring(81, 15)) / 100;
                    detalheSegmentoT.IdentificacaoTituloEmpresa = registro.Substring(105, 25);
                    detalheSegmentoT.TipoInscricao = Convert.ToInt32(registro.Substring(132, 1));
                    detalheSegmentoT.NumeroInscricao = registro.Substring(133, 15);
                    // The payer name keeps its trailing padding, since it is not trimmed.
                    detalheSegmentoT.NomeSacado = registro.Substring(148, 40);
                    detalheSegmentoT.ValorTarifas = Convert.ToDecimal(registro.Substring(198, 15)) / 100;

                    string codRejeicao = registro.Substring(213, 10);
                    // Letters in the ten-character rejection field are turned into zeros before
                    // parsing, so "AB00000012" parses as 12.
                    codRejeicao = System.Text.RegularExpressions.Regex.Replace(codRejeicao, "[a-zA-Z]", "0");
                    detalheSegmentoT.CodigoRejeicao =  Convert.ToInt32(codRejeicao);

                }
                catch (Exception e)
                {
                    throw new Exception("Erro ao processar arquivo de RETORNO - SEGMENTO T.", e);
                }

                return detalheSegmentoT;
            }
            else
                return null;
        }

        /// <summary>
        /// Reads a U segment, with payments, charges and dates. The null handling and wrapping of
        /// failures match the T reader.
        /// </summary>
        public override DetalheSegmentoURetornoCNAB240 LerDetalheSegmentoURetornoCNAB240(string registro)
        {
            DetalheSegmentoURetornoCNAB240 detalheSegmentoU = null;

            if (registro != null)
            {
                try
                {
                    if (!registro.Substring(13, 1).Equals("U"))
                        throw new Exception("Registro inválida. O detalhe não possuí as características do segmento U.");

                    // Jusots / multas etc.
                    detalheSegmentoU = new DetalheSegmentoURetornoCNAB240(registro);

                    // Amounts here also carry two implied decimals.
                    detalheSegmentoU.JurosMultaEncargos = Convert.ToDecimal(registro.Substring(17, 15)) / 100;
                    detalheSegmentoU.ValorDescontoConcedido = Convert.ToDecimal(registro.Substring(32, 15)) / 100;
                    detalheSegmentoU.ValorAbatimentoConcedido = Convert.ToDecimal(registro.Substring(47, 15)) / 100;
                    detalheSegmentoU.ValorIOFRecolhido = Convert.ToDecimal(registro.Substring(62, 15)) / 100;
                    // The amount paid and the net credit are read as separate fields and are not
                    // computed from each other.
                    detalheSegmentoU.ValorPagoPeloSacado = Convert.ToDecimal(registro.Substring(77, 15)) / 100;
                    detalheSegmentoU.ValorLiquidoASerCreditado = Convert.ToDecimal(registro.Substring(92, 15)) / 100;
                    detalheSegmentoU.ValorOutrasDespesas = Convert.ToDecimal(registro.Substring(107, 15)) / 100;
                    detalheSegmentoU.ValorOutrosCreditos = Convert.ToDecimal(registro.Substring(122, 15)) / 100;

                    // The occurrence date has no fallback: a zero or blank date fails ParseExact,
                    // and the error is wrapped below.
                    detalheSegmentoU.DataOcorrencia = DateTime.ParseExact(registro.Substring(137, 8), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // A credit date that is blank or all zeros is trimmed to an empty string and
                    // replaced with today's date. For example, "00000000" becomes
                    // DateAndTime.Today.
                    detalheSegmentoU.DataCredito = string.IsNullOrWhiteSpace(registro.Substring(145, 8).Trim('0')) ? DateAndTime.Today : DateTime.ParseExact(registro.Substring(145, 8), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);

                    // The payer occurrence code is kept as its raw four-character text.
                    detalheSegmentoU.CodigoOcorrenciaSacado = registro.Substring(153, 4);
                }
                catch (Exception e)
                {
                    throw new Exception("Erro ao processar arquivo de RETORNO - SEGMENTO U.", e);
                }

                return detalheSegmentoU;
            }
            else
                return null;
        }

        /// <summary>
        /// Processa um detalhe de arquivo de retorno
        /// </summary>
        /// <param name="registro"></param>
        public override DetalheRetorno LerDetalheRetornoCNAB240(DetalheRetorno detalhe, string registro)
        {
            // Fills the caller's detail from one record. A T record sets the identification fields
            // and a U record sets the amounts and dates, so feeding a title's T and then its U
            // into the same object completes it.
            try
            {
                // The segment letter at index 13 picks the reader. Any other letter leaves the
                // detail unchanged.
                if (registro.Substring(13, 1) == "T")
                {
                    DetalheSegmentoTRetornoCNAB240 detalheSegmentoT = this.LerDetalheSegmentoTRetornoCNAB240(registro);

                    detalhe.CodigoBanco = detalheSegmentoT.CodigoBanco;
                    detalhe.CodigoOcorrencia = detalheSegmentoT.idCodigoMovimento;
                    detalhe.CodigoInscricao = detalheSegmentoT.TipoInscricao;
                    detalhe.NumeroInscricao = detalheSegmentoT.NumeroInscricao;
                    detalhe.NossoNumero = detalheSegmentoT.NossoNumero;
                    // The 12-digit account read as Int64 is narrowed to int here.
                    detalhe.Conta = (int)detalheSegmentoT.Conta;
                    detalhe.Carteira = detalheSegmentoT.CodigoCarteira.ToString();
                    detalhe.EnumOcorrenciaRetorno = detalheSegmentoT.EnumOcorrenciaRetorno;
                    detalhe.DescricaoOcorrencia = detalheSegmentoT.DescricaoOcorrencia;
                    detalhe.NumeroDocumento = detalheSegmentoT.NumeroDocumento;
                    detalhe.IdentificacaoTitulo = detalheSegmentoT.IdentificacaoTituloEmpresa;
                    detalhe.DataVencimento = detalheSegmentoT.DataVencimento;
                    detalhe.ValorTitulo = detalheSegmentoT.ValorTitulo;

                    // Dados dos registro que possui ocorrência 28 - tarifação
                    detalhe.CodigoBanco = detalheSegmentoT.CodigoBanco;
                    detalhe.AgenciaCobradora = detalheSegmentoT.Agencia;
                }
                // This is a separate if rather than else-if, which has no effect because a record
                // has only one letter.
                if (registro.Substring(13, 1) == "U")
                {
                    DetalheSegmentoURetornoCNAB240 detalheSegmentoU = this.LerDetalheSegmentoURetornoCNAB240(registro);

                    // Dados do detalhes
                    detalhe.DataOcorrencia = detalheSegmentoU.DataOcorrencia;

                    detalhe.OutrasDespesas = detalheSegmentoU.ValorOutrasDespesas;
                    detalhe.ValorAbatimento = detalheSegmentoU.ValorAbatimentoConcedido;
                    detalhe.Descontos = detalheSegmentoU.ValorDescontoConcedido;
                    detalhe.ValorPago = detalheSegmentoU.ValorPagoPeloSacado;
                    // JurosMora and ValorMulta both receive the single combined interest, fine and
                    // charges amount from the U segment.
                    detalhe.JurosMora = detalheSegmentoU.JurosMultaEncargos;
                    detalhe.ValorMulta = detalheSegmentoU.JurosMultaEncargos;
                    detalhe.DataCredito = detalheSegmentoU.DataCredito;
                }


                // The same instance that was passed in is returned, after any changes.
                return (detalhe);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao processar arquivo de RETORNO", e);
            }
        }

        /// <summary>
        /// Only codes 2, 3 and 6 map to specific occurrences. Every other code, including 0, falls
        /// back to Sem_retorno.
        /// </summary>
        public override OcorrenciaRetornoBoleto RetornarEnumOcorrenciaBoleto(int codOcorrencia)
        {
            switch (codOcorrencia)
            {
                case 02: return OcorrenciaRetornoBoleto.Registro_Confirmado;
                case 03: return OcorrenciaRetornoBoleto.Registro_rejeitado;
                case 06: return OcorrenciaRetornoBoleto.Liquidacao_normal;
                default: return OcorrenciaRetornoBoleto.Sem_retorno;
            }
        }

        #endregion


    }
}
