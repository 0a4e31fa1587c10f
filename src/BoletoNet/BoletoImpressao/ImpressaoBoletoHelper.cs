/*
 * Turns generated bank slips into printable report rows and renders them as a PDF through a local
 * RDLC report. ImprimirBoletos uses a three-digit bank code to choose an embedded layout and one
 * of the RetornarBoletosParaImpressao* mappers. It binds the mapped MV_ImpressaoBoleto list as the
 * report dataset and writes the rendered PDF into the TEMP folder. Each mapper copies the common
 * slip fields, builds the bank-specific agency text, nosso numero and bank label, and turns the
 * barcode into JPEG bytes through a temporary file. RetornaBoletoImpressao and GerarBoleto load a
 * stored FIN_Boleto by id through an NHibernate session and run the matching generator, producing
 * one BoletoBancario that can go into that list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Lansazo.Framework.Repositorio;
using Lansazo.Dominio;
using System.IO;
using Lansazo.Dominio.Entidades.Tabelas;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.Reporting.WinForms;
using UNI4Library;
using NHibernate;

namespace BoletoNet.BoletoImpressao
{
    /// <summary>
    /// Holds only static helpers plus one instance field, so slips are printed without creating an
    /// instance; each method takes everything it needs as arguments and keeps no state between
    /// calls.
    /// </summary>
    public class ImpressaoBoletoHelper
    {
        /// <summary>
        /// Built through the repository factory for the IEntidade type each time a helper instance
        /// is constructed; the static methods below take no instance and so do not reach it.
        /// </summary>
        public IRepositorio<Lansazo.Framework.Util.IEntidade> repositorio = RepositorioFactory<Lansazo.Framework.Util.IEntidade>.CriarRepositorio();

        /// <summary>
        /// Método para carregar o relatório de boletos.
        /// Devem ser utilizados os boletos com o MV_ImpressaoBoleto
        /// </summary>
        public static ReportViewer ImprimirBoletos(List<BoletoBancario> boletos, string codBanco, bool layoutCarne, out string caminhoArquivo)
        {
            // The out path is assigned a real value only inside the try block after rendering, so
            // it stays empty on every path that does not reach the file write.
            caminhoArquivo = "";
            // Stays empty when no layout is chosen, which gives a display name with two
            // underscores in a row, boleto__ followed by the ddMMyy date.
            string sufixoArquivo = string.Empty;

            // Starts as an empty list so the report still receives a dataset, with zero rows, when
            // the bank code matches none of the cases.
            IList<MV_ImpressaoBoleto> boletosImpressao = new List<MV_ImpressaoBoleto>();

            // A fresh viewer is built per call, and Reset clears any report definition before the
            // chosen layout stream is loaded further down.
            ReportViewer objRelatorio = new ReportViewer();
            objRelatorio.Visible = true;
            objRelatorio.Reset();
            // Wraps the embedded layout bytes from Rec_Boleto in a MemoryStream so they can be
            // handed straight to LoadReportDefinition.
            System.IO.Stream layoutRelatorio = null;



            // In booklet mode only bank 756 has a layout, so any other bank prints its normal
            // slip layout. For unmatched bank codes layoutRelatorio stays null and the dataset stays empty
            // before LoadReportDefinition.
            if (!layoutCarne || codBanco != "756")
            {
                // Each case pairs one embedded layout with the mapper that shapes rows for it and
                // a short suffix for the display name. For example, "341" loads
                // boleto_impressao_itau, maps through RetornarBoletosParaImpressaoItau and names
                // the report boleto_ita_ plus ddMMyy. The codes are compared as exact strings, so
                // "1" or "41" without leading zeros match no case.
                switch (codBanco)
                {
                    case "001":
                        layoutRelatorio = new MemoryStream(Rec_Boleto.boleto_impressao_bancobrasil);
                        boletosImpressao = RetornarBoletosParaImpressaoBancoDoBrasil(boletos);
                        sufixoArquivo = "bb";
                        break;
                    case "104":
                        layoutRelatorio = new MemoryStream(Rec_Boleto.boleto_impressao_caixa);
                        boletosImpressao = RetornarBoletosParaImpressaoCaixa(boletos);
                        sufixoArquivo = "cef";
                        break;
                    case "237":
                        layoutRelatorio = new MemoryStream(Rec_Boleto.boleto_impressao_bradesco);
                        boletosImpressao = RetornarBoletosParaImpressaoBradesco(boletos);
                        sufixoArquivo = "bra";
                        break;
                    case "041":
                        layoutRelatorio = new MemoryStream(Rec_Boleto.boleto_impressao_banrisul);
                        boletosImpressao = RetornarBoletosParaImpressaoBanrisul(boletos);
                        sufixoArquivo = "ban";
                        break;
                    case "033":
                        layoutRelatorio = new MemoryStream(Rec_Boleto.boleto_impressao_santander);
                        boletosImpressao = RetornarBoletosParaImpressaoSantander(boletos);
                        sufixoArquivo = "san";
                        break;
                    case "341":
                        layoutRelatorio = new MemoryStream(Rec_Boleto.boleto_impressao_itau);
                        boletosImpressao = RetornarBoletosParaImpressaoItau(boletos);
                        sufixoArquivo = "ita";
                        break;
                    // Reached only when layoutCarne is false, because the outer condition sends
                    // 756 with layoutCarne true to the else branch instead.
                    case "756":
                        layoutRelatorio = new MemoryStream(Rec_Boleto.boleto_impressao_sicoob);
                        boletosImpressao = RetornarBoletosParaImpressaoSicoob(boletos);
                        sufixoArquivo = "scb";
                        break;
                    case "133":
                        layoutRelatorio = new MemoryStream(Rec_Boleto.boleto_impressao_cresol);
                        boletosImpressao = RetornarBoletosParaImpressaoCresol(boletos);
                        sufixoArquivo = "cre";
                        break;
                    case "748":
                        layoutRelatorio = new MemoryStream(Rec_Boleto.boleto_impressao_sicredi);
                        boletosImpressao = RetornarBoletosParaImpressaoSicredi(boletos);
                        sufixoArquivo = "sic";
                        break;
                }
            }
            else
            {
                // Always true when this branch runs, since the else is entered only for
                // layoutCarne true together with code 756. The booklet layout reuses the same
                // Sicoob mapper and suffix, so only the report definition differs from the normal
                // 756 case.
                if (codBanco == "756")
                {
                    layoutRelatorio = new MemoryStream(Rec_Boleto.carne_impressao_sicoob);
                    boletosImpressao = RetornarBoletosParaImpressaoSicoob(boletos);
                    sufixoArquivo = "scb";
                }
            }


            // Loads whichever layout stream was picked above; the rows added next are bound to it
            // through the dataset name.
            objRelatorio.LocalReport.LoadReportDefinition(layoutRelatorio);
            objRelatorio.LocalReport.DataSources.Clear();
            // The local report binds data by name, so dts_boleto has to match the dataset declared
            // inside each embedded layout; clearing the collection first leaves only this call's
            // rows attached.
            objRelatorio.LocalReport.DataSources.Add(new ReportDataSource("dts_boleto", boletosImpressao));
            // With suffix "bb" the name is boleto_bb_ followed by the six-digit ddMMyy date; the
            // same name becomes the base of the PDF file name below.
            objRelatorio.LocalReport.DisplayName = string.Format("boleto_{0}_{1}", sufixoArquivo, DateTime.Now.ToString("ddMMyy"));
            objRelatorio.LocalReport.Refresh();
            // Refreshing both the local report and the viewer makes the control show the newly
            // bound rows.
            objRelatorio.RefreshReport();


            // Imprimindo...
            try
            {
                // The file name joins TEMP, the display name and the current hour and minute, e.g.
                // boleto_bb_<ddMMyy>_1432.pdf. Two calls for the same bank within the same minute
                // therefore target the same file, and the existing one is deleted before writing.
                // The backslash separator assumes a Windows path.
                caminhoArquivo = string.Format(@"{0}\{1}_{2}.pdf", Environment.GetEnvironmentVariable("TEMP"), objRelatorio.LocalReport.DisplayName, DateTime.Now.ToString("HHmm"));

                string mimeType = string.Empty;
                string encoding = string.Empty;
                string extension = string.Empty;
                Warning[] objWarning = null;
                string[] streamids = null;



                // Renders the whole report to PDF bytes in memory. Any exception from rendering,
                // deleting or writing the file lands in the catch below.
                byte[] bytes = objRelatorio.LocalReport.Render("PDF", null, out mimeType, out encoding, out extension, out streamids, out objWarning);

                // Se o arquivo do relatório já existir                
                if (File.Exists(caminhoArquivo))
                    // apaga o arquivo.
                    File.Delete(caminhoArquivo);

                // Cria um arquivo
                using (FileStream fs = new FileStream(caminhoArquivo, FileMode.CreateNew, FileAccess.ReadWrite))
                {
                    // FileMode.CreateNew throws when the file already exists, which is why an
                    // earlier file with this name is deleted first; the using block disposes the
                    // stream even though Close is also called.
                    fs.Write(bytes, 0, bytes.Length);
                    // fecha o arquivo
                    fs.Close();
                }
            }
            catch (Exception)
            {
                // No PDF was written, so the caller gets an empty path instead of one to a missing file.
                caminhoArquivo = "";
            }

            // The viewer is returned on both paths, holding the loaded report and data, so a
            // caller can still show it when the PDF could not be written.
            return objRelatorio;
        }

        #region Carregando Boletos em solução de impressão
        /// <summary>
        /// Maps each BoletoBancario to one MV_ImpressaoBoleto row for the layout used with code
        /// 104. Entries whose Boleto is null are skipped, so the result can be shorter than the
        /// input, and an empty input gives an empty list. Carteira comes from CodCarteiraCaixa
        /// rather than Carteira, and this mapper is the only one whose agency text depends on the
        /// length of the cedente code.
        /// </summary>
        public static IList<MV_ImpressaoBoleto> RetornarBoletosParaImpressaoCaixa(List<BoletoBancario> boletos)
        {            
            IList<MV_ImpressaoBoleto> boletosImpressao = new List<MV_ImpressaoBoleto>();
            MV_ImpressaoBoleto boletoImpressao = null;

            foreach (BoletoBancario boleto in boletos)
            {
                // A row object is created for every entry, but it is filled and added only inside
                // the null check that follows.
                boletoImpressao = new MV_ImpressaoBoleto();
                if (boleto.Boleto != null)
                {
                    boletoImpressao.Aceite = boleto.Boleto.Aceite;
                    boletoImpressao.Carteira = boleto.Boleto.CodCarteiraCaixa;
                    boletoImpressao.DataDocumento = boleto.Boleto.DataDocumento;
                    boletoImpressao.DataProcessamento = boleto.Boleto.DataProcessamento;
                    boletoImpressao.Desconto = boleto.Boleto.ValorDesconto;
                    boletoImpressao.LocalPagamento = boleto.Boleto.LocalPagamento;
                    boletoImpressao.MultaJuros = boleto.Boleto.ValorMulta;
                    boletoImpressao.NossoNumero = boleto.Boleto.NossoNumero;
                    boletoImpressao.NumeroDocumento = boleto.Boleto.NumeroDocumento;
                    boletoImpressao.OutrasDeducoes = boleto.Boleto.OutrosDescontos;
                    boletoImpressao.OutrosAcrescimos = boleto.Boleto.OutrosAcrescimos;
                    // ValorDocumento takes ValorBoleto, while ValorCobrado is copied as a separate
                    // value, so the layout can show both.
                    boletoImpressao.ValorCobrado = boleto.Boleto.ValorCobrado;
                    boletoImpressao.ValorDocumento = boleto.Boleto.ValorBoleto;
                    boletoImpressao.Vencimento = boleto.Boleto.DataVencimento;
                    boletoImpressao.RazaoSocialCedente = boleto.Boleto.Cedente.Nome;
                    // The currency label is fixed text, not read from the slip.
                    boletoImpressao.EspecieMoeda = "R$";

                    #region Cedente
                    //Incluido
                    if (boleto.Boleto.Cedente != null)
                    {
                        var enderecoCedente = string.Empty;

                        if (boleto.Boleto.Cedente.Endereco != null)
                        {
                            // Produces text shaped like "Logradouro  Nº Numero - Cidade/UF - CEP:
                            // <formatted CEP>", with two spaces before Nº; without an Endereco,
                            // EnderecoCedente is left unset.
                            enderecoCedente = string.Format("{0}  Nº {1} - {2}/{3} - CEP: {4}", boleto.Boleto.Cedente.Endereco.Logradouro, boleto.Boleto.Cedente.Endereco.Numero, boleto.Boleto.Cedente.Endereco.Cidade, boleto.Boleto.Cedente.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Cedente.Endereco.CEP));
                            boletoImpressao.EnderecoCedente = enderecoCedente;
                        }

                        var codigoCedente = boleto.Boleto.Cedente.Codigo.ToString().PadLeft(16, '0');

                        StringBuilder agencaiCodCedente = new StringBuilder();
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Agencia);
                        agencaiCodCedente.Append("/");

                        // Chooses the second half of the agency text by the digit count of
                        // Cedente.Codigo. With Codigo 1234567 (seven digits) it becomes
                        // Agencia/Conta-DigitoConta; with Codigo 123456 it becomes
                        // Agencia/123456-DigitoCedente. Only a slash follows the agency, so no
                        // agency check digit is shown by this mapper.
                        if (boleto.Boleto.Cedente.Codigo.ToString().Length > 6)
                        {
                            agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Conta);
                            agencaiCodCedente.Append("-");
                            agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.DigitoConta);
                        }
                        else
                        {
                            agencaiCodCedente.Append(boleto.Boleto.Cedente.Codigo.ToString());
                            agencaiCodCedente.Append("-");
                            agencaiCodCedente.Append(boleto.Boleto.Cedente.DigitoCedente.ToString());
                        }

                        boletoImpressao.AgenciaCedente = agencaiCodCedente.ToString();

                        // CPFCNPJ is expected as bare digits: 11 characters get CPF formatting and
                        // 14 get CNPJ formatting. Any other length leaves CpfCnpjCedente unset,
                        // and a null CPFCNPJ throws at the Length check.
                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCpf(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Cedente.CPFCNPJ);
                    }

                    #endregion

                    #region Banco
                    //Incluido
                    if (boleto.Boleto.Banco != null)
                    {
                        // The bank code is zero-padded to three digits and followed by a fixed
                        // suffix, so Codigo 104 gives "104-0".
                        boletoImpressao.CodigoBanco = String.Format("{0}-{1}", boleto.Boleto.Banco.Codigo.ToString().PadLeft(3, '0'), "0");
                    }
                    #endregion

                    #region EspecieDocumento
                    // Without an EspecieDocumento the field stays unset and the row is still
                    // produced.
                    if (boleto.Boleto.EspecieDocumento != null)
                        boletoImpressao.EspecieDocumento = boleto.Boleto.EspecieDocumento.Sigla;
                    #endregion

                    #region Sacado

                    // A missing Sacado leaves the payer name, document and address empty, but the
                    // slip is still added to the result.
                    if (boleto.Boleto.Sacado != null)
                    {
                        boletoImpressao.RazaoSocialSacado = boleto.Boleto.Sacado.Nome;

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCpf(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.Endereco != null)
                        {
                            // Joins End, Numero, Complemento, Cidade, UF and the formatted CEP; an
                            // empty Complemento leaves two spaces between the number and the dash.
                            var enderecoSacado = string.Format("{0}  Nº {1} {2} - {3}/{4} - CEP: {5}", boleto.Boleto.Sacado.Endereco.End, boleto.Boleto.Sacado.Endereco.Numero, boleto.Boleto.Sacado.Endereco.Complemento, boleto.Boleto.Sacado.Endereco.Cidade, boleto.Boleto.Sacado.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Sacado.Endereco.CEP));
                            boletoImpressao.EnderecoSacado = enderecoSacado;
                        }
                    }
                    #endregion

                    // The instruction text is produced by the slip's own
                    // GerarIntrucoesComVariaveis, which receives the slip itself as its argument.
                    boletoImpressao.Instrucoes = boleto.Boleto.GerarIntrucoesComVariaveis(boleto.Boleto);

                    // When LinhaDigitavel is null the printed digit line stays unset, while the
                    // barcode image is still built from CodigoBarra.Codigo below.
                    if (boleto.Boleto.CodigoBarra.LinhaDigitavel != null)
                        boletoImpressao.CodigoBarrasNumero = boleto.Boleto.CodigoBarra.LinhaDigitavel;

                    // GetTempFileName creates a new empty file on every call, one per slip. It is
                    // deleted once the barcode has been read back from it.
                    string tempFile = System.IO.Path.GetTempFileName();

                    // Built from the full CodigoBarra.Codigo with its length as the last argument;
                    // the other two numbers are passed to the C2of5i constructor as they stand. A
                    // null Codigo throws when its Length is read.
                    C2of5i codigoBarras = new C2of5i(boleto.Boleto.CodigoBarra.Codigo, 1, 50, boleto.Boleto.CodigoBarra.Codigo.Length);
                    using (Image imagemCodigoBarras = codigoBarras.ToBitmap())
                        imagemCodigoBarras.Save(tempFile);

                    // Reopening the file and saving into a MemoryStream re-encodes the bitmap as
                    // JPEG bytes for the report's image field. The Image opened with FromFile
                    // keeps its file locked until it is disposed, so the using block has to close
                    // before File.Delete runs.
                    using (Image img = Image.FromFile(tempFile))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        boletoImpressao.CodigoBarras = ms.ToArray();
                    }
                    File.Delete(tempFile);

                    boletosImpressao.Add(boletoImpressao);
                }

            }

            // Rows keep the order of the input list, minus the skipped entries.
            return boletosImpressao;
        }

        /// <summary>
        /// Mapper for code 001, with the same row shape as the Caixa mapper. It differs in
        /// Carteira, the agency text with both check digits, a cedente address without the number,
        /// and the bank label suffix. Here Cedente.Nome is read only after the Cedente null check.
        /// </summary>
        public static IList<MV_ImpressaoBoleto> RetornarBoletosParaImpressaoBancoDoBrasil(List<BoletoBancario> boletos)
        {
            IList<MV_ImpressaoBoleto> boletosImpressao = new List<MV_ImpressaoBoleto>();
            MV_ImpressaoBoleto boletoImpressao = null;

            foreach (BoletoBancario boleto in boletos)
            {
                boletoImpressao = new MV_ImpressaoBoleto();
                if (boleto.Boleto != null)
                {
                    boletoImpressao.Aceite = boleto.Boleto.Aceite;
                    // Joins Carteira and VariacaoCarteiraBB with a hyphen, so carteira 17 with
                    // variation 019 prints as "17-019".
                    boletoImpressao.Carteira = string.Format("{0}-{1}", boleto.Boleto.Carteira, boleto.Boleto.VariacaoCarteiraBB);
                    boletoImpressao.DataDocumento = boleto.Boleto.DataDocumento;
                    boletoImpressao.DataProcessamento = boleto.Boleto.DataProcessamento;
                    boletoImpressao.Desconto = boleto.Boleto.ValorDesconto;
                    boletoImpressao.LocalPagamento = boleto.Boleto.LocalPagamento;
                    boletoImpressao.MultaJuros = boleto.Boleto.ValorMulta;
                    boletoImpressao.NossoNumero = boleto.Boleto.NossoNumero;
                    boletoImpressao.NumeroDocumento = boleto.Boleto.NumeroDocumento;
                    boletoImpressao.OutrasDeducoes = boleto.Boleto.OutrosDescontos;
                    boletoImpressao.OutrosAcrescimos = boleto.Boleto.OutrosAcrescimos;
                    boletoImpressao.ValorCobrado = boleto.Boleto.ValorCobrado;
                    boletoImpressao.ValorDocumento = boleto.Boleto.ValorBoleto;
                    boletoImpressao.Vencimento = boleto.Boleto.DataVencimento;
                    boletoImpressao.EspecieMoeda = "R$";

                    #region Cedente
                    //Incluido
                    if (boleto.Boleto.Cedente != null)
                    {
                        boletoImpressao.RazaoSocialCedente = boleto.Boleto.Cedente.Nome;

                        var enderecoCedente = string.Empty;

                        if (boleto.Boleto.Cedente.Endereco != null)
                        {
                            // This layout's cedente address leaves out Numero: "Logradouro -
                            // Cidade/UF - CEP: <formatted CEP>".
                            enderecoCedente = string.Format("{0} - {1}/{2} - CEP: {3}", boleto.Boleto.Cedente.Endereco.Logradouro, boleto.Boleto.Cedente.Endereco.Cidade, boleto.Boleto.Cedente.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Cedente.Endereco.CEP));
                            boletoImpressao.EnderecoCedente = enderecoCedente;
                        }

                        // Both the agency and the account carry their check digit. Agency 1234
                        // with digit 5 and account 67890 with digit 1 give "1234-5/67890-1". A
                        // null ContaBancaria throws on the first Append.
                        StringBuilder agencaiCodCedente = new StringBuilder();
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Agencia);
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.DigitoAgencia);
                        agencaiCodCedente.Append("/");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Conta);
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.DigitoConta);

                        boletoImpressao.AgenciaCedente = agencaiCodCedente.ToString();

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCpf(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Cedente.CPFCNPJ);
                    }

                    #endregion

                    #region Banco
                    //Incluido
                    if (boleto.Boleto.Banco != null)
                    {
                        // Codigo 1 pads to "001", and the suffix makes the label "001-9".
                        boletoImpressao.CodigoBanco = String.Format("{0}-{1}", boleto.Boleto.Banco.Codigo.ToString().PadLeft(3, '0'), "9");
                    }
                    #endregion

                    #region EspecieDocumento
                    if (boleto.Boleto.EspecieDocumento != null)
                        boletoImpressao.EspecieDocumento = boleto.Boleto.EspecieDocumento.Sigla;
                    #endregion

                    #region Sacado
                    if (boleto.Boleto.Sacado != null)
                    {
                        boletoImpressao.RazaoSocialSacado = boleto.Boleto.Sacado.Nome;

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCpf(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.Endereco != null && boleto.Boleto.Sacado.Endereco != null)
                        {
                            var enderecoSacado = string.Format("{0}  Nº {1} {2} - {3}/{4} - CEP: {5}", boleto.Boleto.Sacado.Endereco.End, boleto.Boleto.Sacado.Endereco.Numero, boleto.Boleto.Sacado.Endereco.Complemento, boleto.Boleto.Sacado.Endereco.Cidade, boleto.Boleto.Sacado.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Sacado.Endereco.CEP));
                            boletoImpressao.EnderecoSacado = enderecoSacado;
                        }
                    }
                    #endregion

                    boletoImpressao.Instrucoes = boleto.Boleto.GerarIntrucoesComVariaveis(boleto.Boleto);

                    if (boleto.Boleto.CodigoBarra.LinhaDigitavel != null)
                        boletoImpressao.CodigoBarrasNumero = boleto.Boleto.CodigoBarra.LinhaDigitavel;

                    // One temporary file is created per slip and deleted after use.
                    string tempFile = System.IO.Path.GetTempFileName();

                    // The barcode goes through the same bitmap, temp file and JPEG path in every
                    // mapper, so a change to the image format has to be repeated in each one.
                    C2of5i codigoBarras = new C2of5i(boleto.Boleto.CodigoBarra.Codigo, 1, 50, boleto.Boleto.CodigoBarra.Codigo.Length);
                    using (Image imagemCodigoBarras = codigoBarras.ToBitmap())
                        imagemCodigoBarras.Save(tempFile);

                    using (Image img = Image.FromFile(tempFile))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        boletoImpressao.CodigoBarras = ms.ToArray();
                    }
                    File.Delete(tempFile);

                    boletosImpressao.Add(boletoImpressao);
                }

            }

            return boletosImpressao;
        }

        /// <summary>
        /// Mapper for code 237. Unlike the Caixa and BB mappers it never sets EnderecoCedente; the
        /// cedente address is appended to RazaoSocialCedente and the combined text is capped at 77
        /// characters.
        /// </summary>
        public static IList<MV_ImpressaoBoleto> RetornarBoletosParaImpressaoBradesco(List<BoletoBancario> boletos)
        {

            IList<MV_ImpressaoBoleto> boletosImpressao = new List<MV_ImpressaoBoleto>();
            MV_ImpressaoBoleto boletoImpressao = null;

            foreach (BoletoBancario boleto in boletos)
            {
                boletoImpressao = new MV_ImpressaoBoleto();
                if (boleto.Boleto != null)
                {
                    boletoImpressao.Aceite = boleto.Boleto.Aceite;
                    boletoImpressao.Carteira = boleto.Boleto.Carteira;
                    boletoImpressao.DataDocumento = boleto.Boleto.DataDocumento;
                    boletoImpressao.DataProcessamento = boleto.Boleto.DataProcessamento;
                    boletoImpressao.Desconto = boleto.Boleto.ValorDesconto;
                    boletoImpressao.LocalPagamento = boleto.Boleto.LocalPagamento;
                    boletoImpressao.MultaJuros = boleto.Boleto.ValorMulta;
                    boletoImpressao.NossoNumero = boleto.Boleto.NossoNumero;
                    boletoImpressao.NumeroDocumento = boleto.Boleto.NumeroDocumento;
                    boletoImpressao.OutrasDeducoes = boleto.Boleto.OutrosDescontos;
                    boletoImpressao.OutrosAcrescimos = boleto.Boleto.OutrosAcrescimos;
                    boletoImpressao.ValorCobrado = boleto.Boleto.ValorCobrado;
                    boletoImpressao.ValorDocumento = boleto.Boleto.ValorBoleto;
                    boletoImpressao.Vencimento = boleto.Boleto.DataVencimento;
                    boletoImpressao.EspecieMoeda = "R$";
                    boletoImpressao.RazaoSocialCedente = boleto.Boleto.Cedente.Nome;


                    #region Cedente
                    //Incluido
                    if (boleto.Boleto.Cedente != null)
                    {
                        var codigoCedente = boleto.Boleto.Cedente.Codigo.ToString().PadLeft(16, '0');

                        // The agency text carries both check digits, built exactly like the BB
                        // mapper's: Agencia-DigitoAgencia/Conta-DigitoConta.
                        StringBuilder agencaiCodCedente = new StringBuilder();
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Agencia);
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.DigitoAgencia);
                        agencaiCodCedente.Append("/");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Conta);
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.DigitoConta);

                        boletoImpressao.AgenciaCedente = agencaiCodCedente.ToString();

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCpf(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.Endereco != null)
                        {
                            // The address is appended after " - " to the name, and the combined
                            // text is cut to its first 77 characters. A 70-character name plus " -
                            // " and a 30-character address make 103 characters, so the end of the
                            // address is dropped. Without an Endereco the name is left as it was.
                            var enderecoCedente = string.Format("{0} Nº {1} - {2}/{3} - CEP:{4}", boleto.Boleto.Cedente.Endereco.Logradouro, boleto.Boleto.Cedente.Endereco.Numero, boleto.Boleto.Cedente.Endereco.Cidade, boleto.Boleto.Cedente.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Cedente.Endereco.CEP));
                            boletoImpressao.RazaoSocialCedente += string.Format(" - {0}", enderecoCedente);
                            if (boletoImpressao.RazaoSocialCedente.Length > 77)
                                boletoImpressao.RazaoSocialCedente = boletoImpressao.RazaoSocialCedente.Substring(0, 77);
                        }
                    }

                    #endregion

                    #region Banco
                    //Incluido
                    if (boleto.Boleto.Banco != null)
                    {
                        // Codigo 237 gives the label "237-2".
                        boletoImpressao.CodigoBanco = String.Format("{0}-{1}", boleto.Boleto.Banco.Codigo.ToString().PadLeft(3, '0'), "2");
                    }
                    #endregion

                    #region EspecieDocumento
                    if (boleto.Boleto.EspecieDocumento != null)
                        boletoImpressao.EspecieDocumento = boleto.Boleto.EspecieDocumento.Sigla;
                    #endregion

                    #region Sacado

                    if (boleto.Boleto.Sacado != null)
                    {
                        boletoImpressao.RazaoSocialSacado = boleto.Boleto.Sacado.Nome;

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCpf(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.Endereco != null)
                        {
                            var enderecoSacado = string.Format("{0}  Nº {1} {2} - {3}/{4} - CEP: {5}", boleto.Boleto.Sacado.Endereco.End, boleto.Boleto.Sacado.Endereco.Numero, boleto.Boleto.Sacado.Endereco.Complemento, boleto.Boleto.Sacado.Endereco.Cidade, boleto.Boleto.Sacado.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Sacado.Endereco.CEP));
                            boletoImpressao.EnderecoSacado = enderecoSacado;
                        }
                    }

                    #endregion

                    boletoImpressao.Instrucoes = boleto.Boleto.GerarIntrucoesComVariaveis(boleto.Boleto);

                    if (boleto.Boleto.CodigoBarra.LinhaDigitavel != null)
                        boletoImpressao.CodigoBarrasNumero = boleto.Boleto.CodigoBarra.LinhaDigitavel;

                    // GetTempFileName creates an empty file with a unique name in the user's temp
                    // folder; the bitmap save below overwrites it so the image can be reopened
                    // from disk.
                    string tempFile = System.IO.Path.GetTempFileName();

                    C2of5i codigoBarras = new C2of5i(boleto.Boleto.CodigoBarra.Codigo, 1, 50, boleto.Boleto.CodigoBarra.Codigo.Length);
                    using (Image imagemCodigoBarras = codigoBarras.ToBitmap())
                        imagemCodigoBarras.Save(tempFile);

                    using (Image img = Image.FromFile(tempFile))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        boletoImpressao.CodigoBarras = ms.ToArray();
                    }
                    File.Delete(tempFile);
                    boletosImpressao.Add(boletoImpressao);
                }

            }

            return boletosImpressao;
        }

        /// <summary>
        /// Mapper for code 133. It builds the agency text like the Bradesco mapper and additionally
        /// fills CNPJAgencia. No cedente address is written to EnderecoCedente or to the name, so
        /// the row carries only the cedente name.
        /// </summary>
        public static IList<MV_ImpressaoBoleto> RetornarBoletosParaImpressaoCresol(List<BoletoBancario> boletos)
        {
            IList<MV_ImpressaoBoleto> boletosImpressao = new List<MV_ImpressaoBoleto>();
            MV_ImpressaoBoleto boletoImpressao = null;

            foreach (BoletoBancario boleto in boletos)
            {
                boletoImpressao = new MV_ImpressaoBoleto();
                if (boleto.Boleto != null)
                {
                    boletoImpressao.Aceite = boleto.Boleto.Aceite;
                    boletoImpressao.Carteira = boleto.Boleto.Carteira;
                    boletoImpressao.DataDocumento = boleto.Boleto.DataDocumento;
                    boletoImpressao.DataProcessamento = boleto.Boleto.DataProcessamento;
                    boletoImpressao.Desconto = boleto.Boleto.ValorDesconto;
                    boletoImpressao.LocalPagamento = boleto.Boleto.LocalPagamento;
                    boletoImpressao.MultaJuros = boleto.Boleto.ValorMulta;
                    boletoImpressao.NossoNumero = boleto.Boleto.NossoNumero;
                    boletoImpressao.NumeroDocumento = boleto.Boleto.NumeroDocumento;
                    boletoImpressao.OutrasDeducoes = boleto.Boleto.OutrosDescontos;
                    boletoImpressao.OutrosAcrescimos = boleto.Boleto.OutrosAcrescimos;
                    boletoImpressao.ValorCobrado = boleto.Boleto.ValorCobrado;
                    boletoImpressao.ValorDocumento = boleto.Boleto.ValorBoleto;
                    boletoImpressao.Vencimento = boleto.Boleto.DataVencimento;
                    boletoImpressao.EspecieMoeda = "R$";
                    boletoImpressao.RazaoSocialCedente = boleto.Boleto.Cedente.Nome;


                    #region Cedente
                    //Incluido
                    if (boleto.Boleto.Cedente != null)
                    {
                        var codigoCedente = boleto.Boleto.Cedente.Codigo.ToString().PadLeft(16, '0');

                        StringBuilder agencaiCodCedente = new StringBuilder();
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Agencia);
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.DigitoAgencia);
                        agencaiCodCedente.Append("/");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Conta);
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.DigitoConta);



                        // CNPJAgencia receives the cedente's raw _cpfcnpj value without
                        // formatting, while CpfCnpjCedente below gets the formatted CPFCNPJ.
                        boletoImpressao.CNPJAgencia = boleto.Boleto.Cedente._cpfcnpj;
                        boletoImpressao.AgenciaCedente = agencaiCodCedente.ToString();

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCpf(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.Endereco != null)
                        {
                            var enderecoCedente = string.Format("{0} Nº {1} - {2}/{3} - CEP:{4}", boleto.Boleto.Cedente.Endereco.Logradouro, boleto.Boleto.Cedente.Endereco.Numero, boleto.Boleto.Cedente.Endereco.Cidade, boleto.Boleto.Cedente.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Cedente.Endereco.CEP));
                        }

                    }

                    #endregion

                    #region Banco
                    //Incluido
                    if (boleto.Boleto.Banco != null)
                    {
                        // Codigo 133 gives the label "133-2", with the same suffix the Bradesco
                        // mapper uses.
                        boletoImpressao.CodigoBanco = String.Format("{0}-{1}", boleto.Boleto.Banco.Codigo.ToString().PadLeft(3, '0'), "2");
                    }
                    #endregion

                    #region EspecieDocumento
                    if (boleto.Boleto.EspecieDocumento != null)
                        boletoImpressao.EspecieDocumento = boleto.Boleto.EspecieDocumento.Sigla;
                    #endregion

                    #region Sacado

                    if (boleto.Boleto.Sacado != null)
                    {
                        boletoImpressao.RazaoSocialSacado = boleto.Boleto.Sacado.Nome;

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCpf(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.Endereco != null)
                        {
                            var enderecoSacado = string.Format("{0}  Nº {1} {2} - {3}/{4} - CEP: {5}", boleto.Boleto.Sacado.Endereco.End, boleto.Boleto.Sacado.Endereco.Numero, boleto.Boleto.Sacado.Endereco.Complemento, boleto.Boleto.Sacado.Endereco.Cidade, boleto.Boleto.Sacado.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Sacado.Endereco.CEP));
                            boletoImpressao.EnderecoSacado = enderecoSacado;
                        }
                    }

                    #endregion

                    boletoImpressao.Instrucoes = boleto.Boleto.GerarIntrucoesComVariaveis(boleto.Boleto);

                    if (boleto.Boleto.CodigoBarra.LinhaDigitavel != null)
                        boletoImpressao.CodigoBarrasNumero = boleto.Boleto.CodigoBarra.LinhaDigitavel;

                    string tempFile = System.IO.Path.GetTempFileName();

                    C2of5i codigoBarras = new C2of5i(boleto.Boleto.CodigoBarra.Codigo, 1, 50, boleto.Boleto.CodigoBarra.Codigo.Length);
                    using (Image imagemCodigoBarras = codigoBarras.ToBitmap())
                        imagemCodigoBarras.Save(tempFile);

                    using (Image img = Image.FromFile(tempFile))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        boletoImpressao.CodigoBarras = ms.ToArray();
                    }
                    File.Delete(tempFile);
                    boletosImpressao.Add(boletoImpressao);
                }

            }

            return boletosImpressao;
        }

        /// <summary>
        /// Mapper for code 041. NossoNumero must have at least ten characters. The account part of
        /// the agency text comes from the slip's CodCedente, split with Visual Basic string
        /// helpers, rather than from ContaBancaria.
        /// </summary>
        public static IList<MV_ImpressaoBoleto> RetornarBoletosParaImpressaoBanrisul(List<BoletoBancario> boletos)
        {
            IList<MV_ImpressaoBoleto> boletosImpressao = new List<MV_ImpressaoBoleto>();
            MV_ImpressaoBoleto boletoImpressao = null;

            foreach (BoletoBancario boleto in boletos)
            {
                boletoImpressao = new MV_ImpressaoBoleto();
                if (boleto.Boleto != null)
                {
                    boletoImpressao.Aceite = boleto.Boleto.Aceite;
                    boletoImpressao.Carteira = boleto.Boleto.Carteira;
                    boletoImpressao.DataDocumento = boleto.Boleto.DataDocumento;
                    boletoImpressao.DataProcessamento = boleto.Boleto.DataProcessamento;
                    boletoImpressao.Desconto = boleto.Boleto.ValorDesconto;
                    boletoImpressao.LocalPagamento = boleto.Boleto.LocalPagamento;
                    boletoImpressao.MultaJuros = boleto.Boleto.ValorMulta;
                    // Splits NossoNumero after eight characters and keeps the next two, so
                    // "1234567890" prints as "12345678-90". Characters past the tenth are dropped,
                    // and a value shorter than ten characters throws ArgumentOutOfRangeException.
                    boletoImpressao.NossoNumero = boleto.Boleto.NossoNumero.Substring(0, 8) + "-" + boleto.Boleto.NossoNumero.Substring(8, 2);
                    boletoImpressao.NumeroDocumento = boleto.Boleto.NumeroDocumento;
                    boletoImpressao.OutrasDeducoes = boleto.Boleto.OutrosDescontos;
                    boletoImpressao.OutrosAcrescimos = boleto.Boleto.OutrosAcrescimos;
                    boletoImpressao.ValorCobrado = boleto.Boleto.ValorCobrado;
                    boletoImpressao.ValorDocumento = boleto.Boleto.ValorBoleto;
                    boletoImpressao.Vencimento = boleto.Boleto.DataVencimento;
                    boletoImpressao.EspecieMoeda = "R$";
                    boletoImpressao.RazaoSocialCedente = boleto.Boleto.Cedente.Nome;


                    #region Cedente
                    //Incluido
                    if (boleto.Boleto.Cedente != null)
                    {
                        var codigoCedente = boleto.Boleto.Cedente.Codigo.ToString().PadLeft(16, '0');

                        StringBuilder agencaiCodCedente = new StringBuilder();
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Agencia);
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.DigitoAgencia);
                        agencaiCodCedente.Append("/");
                        // Left, Mid and Right take the first 6 characters, the 7th character (Mid
                        // counts from 1) and the last 2. CodCedente "123456789" gives
                        // "123456.7-89", while an 8-character "12345678" gives "123456.7-78",
                        // showing the 7th character twice. Left and Right return the whole string
                        // when it is shorter than asked.
                        agencaiCodCedente.Append(Strings.Left(boleto.Boleto.CodCedente, 6));
                        agencaiCodCedente.Append(".");
                        agencaiCodCedente.Append(Strings.Mid(boleto.Boleto.CodCedente, 7, 1));
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(Strings.Right(boleto.Boleto.CodCedente, 2));

                        boletoImpressao.AgenciaCedente = agencaiCodCedente.ToString();

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCpf(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.Endereco != null)
                        {
                            // This address format has no "Nº" before the number. Unlike the
                            // Bradesco and Santander mappers, the combined name and address are
                            // not shortened.
                            var enderecoCedente = string.Format("{0} {1} - {2}/{3} - CEP:{4}", boleto.Boleto.Cedente.Endereco.Logradouro, boleto.Boleto.Cedente.Endereco.Numero, boleto.Boleto.Cedente.Endereco.Cidade, boleto.Boleto.Cedente.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Cedente.Endereco.CEP));
                            boletoImpressao.RazaoSocialCedente += string.Format(" - {0}", enderecoCedente);
                        }
                    }

                    #endregion

                    #region Banco
                    //Incluido
                    if (boleto.Boleto.Banco != null)
                    {
                        // Codigo 41 pads to "041" and becomes "041-8".
                        boletoImpressao.CodigoBanco = String.Format("{0}-{1}", boleto.Boleto.Banco.Codigo.ToString().PadLeft(3, '0'), "8");
                    }
                    #endregion

                    #region EspecieDocumento
                    if (boleto.Boleto.EspecieDocumento != null)
                        boletoImpressao.EspecieDocumento = boleto.Boleto.EspecieDocumento.Sigla;
                    #endregion

                    #region Sacado

                    if (boleto.Boleto.Sacado != null)
                    {
                        boletoImpressao.RazaoSocialSacado = boleto.Boleto.Sacado.Nome;

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCpf(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.Endereco != null)
                        {
                            var enderecoSacado = string.Format("{0}  Nº {1} {2} - {3}/{4} - CEP: {5}", boleto.Boleto.Sacado.Endereco.End, boleto.Boleto.Sacado.Endereco.Numero, boleto.Boleto.Sacado.Endereco.Complemento, boleto.Boleto.Sacado.Endereco.Cidade, boleto.Boleto.Sacado.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Sacado.Endereco.CEP));
                            boletoImpressao.EnderecoSacado = enderecoSacado;
                        }
                    }

                    #endregion

                    boletoImpressao.Instrucoes = boleto.Boleto.GerarIntrucoesComVariaveis(boleto.Boleto);

                    if (boleto.Boleto.CodigoBarra.LinhaDigitavel != null)
                        boletoImpressao.CodigoBarrasNumero = boleto.Boleto.CodigoBarra.LinhaDigitavel;

                    string tempFile = System.IO.Path.GetTempFileName();

                    C2of5i codigoBarras = new C2of5i(boleto.Boleto.CodigoBarra.Codigo, 1, 50, boleto.Boleto.CodigoBarra.Codigo.Length);
                    using (Image imagemCodigoBarras = codigoBarras.ToBitmap())
                        imagemCodigoBarras.Save(tempFile);

                    using (Image img = Image.FromFile(tempFile))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        boletoImpressao.CodigoBarras = ms.ToArray();
                    }
                    File.Delete(tempFile);
                    boletosImpressao.Add(boletoImpressao);
                }

            }

            return boletosImpressao;
        }

        /// <summary>
        /// Mapper for code 033. It combines the Banrisul-style agency text split from CodCedente
        /// with the 77-character cap on name plus address used by the Bradesco mapper, and prints a
        /// zero-padded NossoNumero.
        /// </summary>
        public static IList<MV_ImpressaoBoleto> RetornarBoletosParaImpressaoSantander(List<BoletoBancario> boletos)
        {
            IList<MV_ImpressaoBoleto> boletosImpressao = new List<MV_ImpressaoBoleto>();
            MV_ImpressaoBoleto boletoImpressao = null;

            foreach (BoletoBancario boleto in boletos)
            {
                boletoImpressao = new MV_ImpressaoBoleto();
                if (boleto.Boleto != null)
                {
                    boletoImpressao.Aceite = boleto.Boleto.Aceite;
                    boletoImpressao.Carteira = boleto.Boleto.Carteira;
                    boletoImpressao.DataDocumento = boleto.Boleto.DataDocumento;
                    boletoImpressao.DataProcessamento = boleto.Boleto.DataProcessamento;
                    boletoImpressao.Desconto = boleto.Boleto.ValorDesconto;
                    boletoImpressao.LocalPagamento = boleto.Boleto.LocalPagamento;
                    boletoImpressao.MultaJuros = boleto.Boleto.ValorMulta;
                    // Keeps at most the first eight characters and left-pads the result to twelve
                    // with zeros. "123456789" becomes "000012345678", and "42" becomes
                    // "000000000042". A null NossoNumero throws on Length.
                    string nossoNumero = boleto.Boleto.NossoNumero;
                    if (nossoNumero.Length > 8)
                        nossoNumero = nossoNumero.Substring(0, 8);
                    boletoImpressao.NossoNumero = nossoNumero.PadLeft(12, '0');
                    boletoImpressao.NumeroDocumento = boleto.Boleto.NumeroDocumento;
                    boletoImpressao.OutrasDeducoes = boleto.Boleto.OutrosDescontos;
                    boletoImpressao.OutrosAcrescimos = boleto.Boleto.OutrosAcrescimos;
                    boletoImpressao.ValorCobrado = boleto.Boleto.ValorCobrado;
                    boletoImpressao.ValorDocumento = boleto.Boleto.ValorBoleto;
                    boletoImpressao.Vencimento = boleto.Boleto.DataVencimento;
                    boletoImpressao.EspecieMoeda = "R$";
                    boletoImpressao.RazaoSocialCedente = boleto.Boleto.Cedente.Nome;


                    #region Cedente
                    //Incluido
                    if (boleto.Boleto.Cedente != null)
                    {
                        var codigoCedente = boleto.Boleto.Cedente.Codigo.ToString().PadLeft(16, '0');

                        StringBuilder agencaiCodCedente = new StringBuilder();
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Agencia);
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.DigitoAgencia);
                        agencaiCodCedente.Append("/");
                        // Same CodCedente split as the Banrisul mapper: 6 characters, a dot, the
                        // 7th character, a hyphen and the last 2.
                        agencaiCodCedente.Append(Strings.Left(boleto.Boleto.CodCedente, 6));
                        agencaiCodCedente.Append(".");
                        agencaiCodCedente.Append(Strings.Mid(boleto.Boleto.CodCedente, 7, 1));
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(Strings.Right(boleto.Boleto.CodCedente, 2));

                        boletoImpressao.AgenciaCedente = agencaiCodCedente.ToString();

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCpf(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.Endereco != null)
                        {
                            var enderecoCedente = string.Format("{0} Nº {1} - {2}/{3} - CEP:{4}", boleto.Boleto.Cedente.Endereco.Logradouro, boleto.Boleto.Cedente.Endereco.Numero, boleto.Boleto.Cedente.Endereco.Cidade, boleto.Boleto.Cedente.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Cedente.Endereco.CEP));
                            boletoImpressao.RazaoSocialCedente += string.Format(" - {0}", enderecoCedente);
                            // Same 77-character cap as in the Bradesco mapper, applied only when
                            // an Endereco was appended.
                            if (boletoImpressao.RazaoSocialCedente.Length > 77)
                                boletoImpressao.RazaoSocialCedente = boletoImpressao.RazaoSocialCedente.Substring(0, 77);
                        }
                    }

                    #endregion

                    #region Banco
                    //Incluido
                    if (boleto.Boleto.Banco != null)
                    {
                        // Codigo 33 pads to "033" and becomes "033-8".
                        boletoImpressao.CodigoBanco = String.Format("{0}-{1}", boleto.Boleto.Banco.Codigo.ToString().PadLeft(3, '0'), "8");
                    }
                    #endregion

                    #region EspecieDocumento
                    if (boleto.Boleto.EspecieDocumento != null)
                        boletoImpressao.EspecieDocumento = boleto.Boleto.EspecieDocumento.Sigla;
                    #endregion

                    #region Sacado

                    if (boleto.Boleto.Sacado != null)
                    {
                        boletoImpressao.RazaoSocialSacado = boleto.Boleto.Sacado.Nome;

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCpf(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.Endereco != null)
                        {
                            var enderecoSacado = string.Format("{0}  Nº {1} {2} - {3}/{4} - CEP: {5}", boleto.Boleto.Sacado.Endereco.End, boleto.Boleto.Sacado.Endereco.Numero, boleto.Boleto.Sacado.Endereco.Complemento, boleto.Boleto.Sacado.Endereco.Cidade, boleto.Boleto.Sacado.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Sacado.Endereco.CEP));
                            boletoImpressao.EnderecoSacado = enderecoSacado;
                        }
                    }

                    #endregion

                    boletoImpressao.Instrucoes = boleto.Boleto.GerarIntrucoesComVariaveis(boleto.Boleto);

                    if (boleto.Boleto.CodigoBarra.LinhaDigitavel != null)
                        boletoImpressao.CodigoBarrasNumero = boleto.Boleto.CodigoBarra.LinhaDigitavel;

                    string tempFile = System.IO.Path.GetTempFileName();

                    C2of5i codigoBarras = new C2of5i(boleto.Boleto.CodigoBarra.Codigo, 1, 50, boleto.Boleto.CodigoBarra.Codigo.Length);
                    using (Image imagemCodigoBarras = codigoBarras.ToBitmap())
                        imagemCodigoBarras.Save(tempFile);

                    using (Image img = Image.FromFile(tempFile))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        boletoImpressao.CodigoBarras = ms.ToArray();
                    }
                    File.Delete(tempFile);
                    boletosImpressao.Add(boletoImpressao);
                }

            }

            return boletosImpressao;
        }

        /// <summary>
        /// Mapper for code 341, shaped like the Caixa mapper but with no branch on the cedente
        /// code. The agency text is Agencia/Conta-DigitoConta whatever the code's length, and the
        /// cedente address omits the number.
        /// </summary>
        public static IList<MV_ImpressaoBoleto> RetornarBoletosParaImpressaoItau(List<BoletoBancario> boletos)
        {
            IList<MV_ImpressaoBoleto> boletosImpressao = new List<MV_ImpressaoBoleto>();
            MV_ImpressaoBoleto boletoImpressao = null;

            foreach (BoletoBancario boleto in boletos)
            {
                boletoImpressao = new MV_ImpressaoBoleto();
                if (boleto.Boleto != null)
                {
                    boletoImpressao.Aceite = boleto.Boleto.Aceite;
                    boletoImpressao.Carteira = boleto.Boleto.CodCarteiraCaixa;
                    boletoImpressao.DataDocumento = boleto.Boleto.DataDocumento;
                    boletoImpressao.DataProcessamento = boleto.Boleto.DataProcessamento;
                    boletoImpressao.Desconto = boleto.Boleto.ValorDesconto;
                    boletoImpressao.LocalPagamento = boleto.Boleto.LocalPagamento;
                    boletoImpressao.MultaJuros = boleto.Boleto.ValorMulta;
                    boletoImpressao.NossoNumero = boleto.Boleto.NossoNumero;
                    boletoImpressao.NumeroDocumento = boleto.Boleto.NumeroDocumento;
                    boletoImpressao.OutrasDeducoes = boleto.Boleto.OutrosDescontos;
                    boletoImpressao.OutrosAcrescimos = boleto.Boleto.OutrosAcrescimos;
                    boletoImpressao.ValorCobrado = boleto.Boleto.ValorCobrado;
                    boletoImpressao.ValorDocumento = boleto.Boleto.ValorBoleto;
                    boletoImpressao.Vencimento = boleto.Boleto.DataVencimento;
                    boletoImpressao.RazaoSocialCedente = boleto.Boleto.Cedente.Nome;
                    boletoImpressao.EspecieMoeda = "R$";

                    #region Cedente
                    //Incluido
                    if (boleto.Boleto.Cedente != null)
                    {
                        var enderecoCedente = string.Empty;

                        if (boleto.Boleto.Cedente.Endereco != null)
                        {
                            enderecoCedente = string.Format("{0} - {1}/{2} - CEP: {3}", boleto.Boleto.Cedente.Endereco.Logradouro, boleto.Boleto.Cedente.Endereco.Cidade, boleto.Boleto.Cedente.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Cedente.Endereco.CEP));
                            boletoImpressao.EnderecoCedente = enderecoCedente;
                        }

                        var codigoCedente = boleto.Boleto.Cedente.Codigo.ToString().PadLeft(16, '0');

                        StringBuilder agencaiCodCedente = new StringBuilder();
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Agencia);
                        agencaiCodCedente.Append("/");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Conta);
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.DigitoConta);

                        boletoImpressao.AgenciaCedente = agencaiCodCedente.ToString();

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCpf(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Cedente.CPFCNPJ);
                    }

                    #endregion

                    #region Banco
                    //Incluido
                    if (boleto.Boleto.Banco != null)
                    {
                        // Codigo 341 gives the label "341-7".
                        boletoImpressao.CodigoBanco = String.Format("{0}-{1}", boleto.Boleto.Banco.Codigo.ToString().PadLeft(3, '0'), "7");
                    }
                    #endregion

                    #region EspecieDocumento
                    if (boleto.Boleto.EspecieDocumento != null)
                        boletoImpressao.EspecieDocumento = boleto.Boleto.EspecieDocumento.Sigla;
                    #endregion

                    #region Sacado

                    if (boleto.Boleto.Sacado != null)
                    {
                        boletoImpressao.RazaoSocialSacado = boleto.Boleto.Sacado.Nome;

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCpf(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.Endereco != null)
                        {
                            var enderecoSacado = string.Format("{0}  Nº {1} {2} - {3}/{4} - CEP: {5}", boleto.Boleto.Sacado.Endereco.End, boleto.Boleto.Sacado.Endereco.Numero, boleto.Boleto.Sacado.Endereco.Complemento, boleto.Boleto.Sacado.Endereco.Cidade, boleto.Boleto.Sacado.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Sacado.Endereco.CEP));
                            boletoImpressao.EnderecoSacado = enderecoSacado;
                        }
                    }
                    #endregion

                    boletoImpressao.Instrucoes = boleto.Boleto.GerarIntrucoesComVariaveis(boleto.Boleto);

                    if (boleto.Boleto.CodigoBarra.LinhaDigitavel != null)
                        boletoImpressao.CodigoBarrasNumero = boleto.Boleto.CodigoBarra.LinhaDigitavel;

                    string tempFile = System.IO.Path.GetTempFileName();

                    C2of5i codigoBarras = new C2of5i(boleto.Boleto.CodigoBarra.Codigo, 1, 50, boleto.Boleto.CodigoBarra.Codigo.Length);

                    using (Image imagemCodigoBarras = codigoBarras.ToBitmap())
                        imagemCodigoBarras.Save(tempFile);

                    using (Image img = Image.FromFile(tempFile))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        boletoImpressao.CodigoBarras = ms.ToArray();
                    }
                    File.Delete(tempFile);

                    boletosImpressao.Add(boletoImpressao);
                }

            }

            return boletosImpressao;
        }

        /// <summary>
        /// Mapper for code 756. ImprimirBoletos calls it for both the normal and the booklet
        /// layouts. NossoNumero needs at least eight characters, and CodCedente needs at least one.
        /// </summary>
        public static IList<MV_ImpressaoBoleto> RetornarBoletosParaImpressaoSicoob(List<BoletoBancario> boletos)
        {
            IList<MV_ImpressaoBoleto> boletosImpressao = new List<MV_ImpressaoBoleto>();
            MV_ImpressaoBoleto boletoImpressao = null;

            foreach (BoletoBancario boleto in boletos)
            {
                boletoImpressao = new MV_ImpressaoBoleto();
                if (boleto.Boleto != null)
                {
                    boletoImpressao.Aceite = boleto.Boleto.Aceite;
                    boletoImpressao.Carteira = boleto.Boleto.CodCarteiraCaixa;
                    boletoImpressao.DataDocumento = boleto.Boleto.DataDocumento;
                    boletoImpressao.DataProcessamento = boleto.Boleto.DataProcessamento;
                    boletoImpressao.Desconto = boleto.Boleto.ValorDesconto;
                    boletoImpressao.LocalPagamento = boleto.Boleto.LocalPagamento;
                    boletoImpressao.MultaJuros = boleto.Boleto.ValorMulta;
                    // "12345678" prints as "1234567-8"; characters after the eighth are dropped,
                    // and fewer than eight characters throw ArgumentOutOfRangeException.
                    boletoImpressao.NossoNumero = boleto.Boleto.NossoNumero.Substring(0, 7) + "-" + boleto.Boleto.NossoNumero.Substring(7, 1);
                    boletoImpressao.NumeroDocumento = boleto.Boleto.NumeroDocumento;
                    boletoImpressao.OutrasDeducoes = boleto.Boleto.OutrosDescontos;
                    boletoImpressao.OutrosAcrescimos = boleto.Boleto.OutrosAcrescimos;
                    boletoImpressao.ValorCobrado = boleto.Boleto.ValorCobrado;
                    boletoImpressao.ValorDocumento = boleto.Boleto.ValorBoleto;
                    boletoImpressao.Vencimento = boleto.Boleto.DataVencimento;
                    boletoImpressao.RazaoSocialCedente = boleto.Boleto.Cedente.Nome;
                    boletoImpressao.EspecieMoeda = "R$";

                    #region Cedente
                    //Incluido
                    if (boleto.Boleto.Cedente != null)
                    {
                        var enderecoCedente = string.Empty;

                        if (boleto.Boleto.Cedente.Endereco != null)
                        {
                            enderecoCedente = string.Format("{0} - {1}/{2} - CEP: {3}", boleto.Boleto.Cedente.Endereco.Logradouro, boleto.Boleto.Cedente.Endereco.Cidade, boleto.Boleto.Cedente.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Cedente.Endereco.CEP));
                            boletoImpressao.EnderecoCedente = enderecoCedente;
                        }


                        StringBuilder agencaiCodCedente = new StringBuilder();
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Agencia);
                        agencaiCodCedente.Append("/");
                        // Takes all of CodCedente except its last character, then a hyphen, then
                        // that last character, so "123456" gives "Agencia/12345-6". An empty
                        // CodCedente makes Length-1 negative, and Substring throws.
                        agencaiCodCedente.Append(boleto.Boleto.CodCedente.Substring(0, boleto.Boleto.CodCedente.Length-1));
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.CodCedente.Substring(boleto.Boleto.CodCedente.Length-1, 1));

                        boletoImpressao.AgenciaCedente = agencaiCodCedente.ToString();

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCpf(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Cedente.CPFCNPJ);
                    }

                    #endregion

                    #region Banco
                    //Incluido
                    if (boleto.Boleto.Banco != null)
                    {
                        // Codigo 756 gives the label "756-0".
                        boletoImpressao.CodigoBanco = String.Format("{0}-{1}", boleto.Boleto.Banco.Codigo.ToString().PadLeft(3, '0'), "0");
                    }
                    #endregion

                    #region EspecieDocumento
                    if (boleto.Boleto.EspecieDocumento != null)
                        boletoImpressao.EspecieDocumento = boleto.Boleto.EspecieDocumento.Sigla;
                    #endregion

                    #region Sacado

                    if (boleto.Boleto.Sacado != null)
                    {
                        boletoImpressao.RazaoSocialSacado = boleto.Boleto.Sacado.Nome;

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCpf(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.Endereco != null)
                        {
                            var enderecoSacado = string.Format("{0}  Nº {1} {2} - {3}/{4} - CEP: {5}", boleto.Boleto.Sacado.Endereco.End, boleto.Boleto.Sacado.Endereco.Numero, boleto.Boleto.Sacado.Endereco.Complemento, boleto.Boleto.Sacado.Endereco.Cidade, boleto.Boleto.Sacado.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Sacado.Endereco.CEP));
                            boletoImpressao.EnderecoSacado = enderecoSacado;
                        }
                    }
                    #endregion

                    boletoImpressao.Instrucoes = boleto.Boleto.GerarIntrucoesComVariaveis(boleto.Boleto);

                    if (boleto.Boleto.CodigoBarra.LinhaDigitavel != null)
                        boletoImpressao.CodigoBarrasNumero = boleto.Boleto.CodigoBarra.LinhaDigitavel;

                    string tempFile = System.IO.Path.GetTempFileName();

                    C2of5i codigoBarras = new C2of5i(boleto.Boleto.CodigoBarra.Codigo, 1, 50, boleto.Boleto.CodigoBarra.Codigo.Length);
                    using (Image imagemCodigoBarras = codigoBarras.ToBitmap())
                        imagemCodigoBarras.Save(tempFile);

                    using (Image img = Image.FromFile(tempFile))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        boletoImpressao.CodigoBarras = ms.ToArray();
                    }
                    File.Delete(tempFile);

                    boletosImpressao.Add(boletoImpressao);
                }

            }

            return boletosImpressao;
        }

        /// <summary>
        /// Mapper for code 748. It follows the Sicoob mapper's agency split, but its NossoNumero
        /// carries a year prefix taken from the clock at mapping time rather than from the slip's
        /// own dates.
        /// </summary>
        public static IList<MV_ImpressaoBoleto> RetornarBoletosParaImpressaoSicredi(List<BoletoBancario> boletos)
        {
            IList<MV_ImpressaoBoleto> boletosImpressao = new List<MV_ImpressaoBoleto>();
            MV_ImpressaoBoleto boletoImpressao = null;

            foreach (BoletoBancario boleto in boletos)
            {
                boletoImpressao = new MV_ImpressaoBoleto();
                if (boleto.Boleto != null)
                {
                    boletoImpressao.Aceite = boleto.Boleto.Aceite;
                    boletoImpressao.Carteira = boleto.Boleto.CodCarteiraCaixa;
                    boletoImpressao.DataDocumento = boleto.Boleto.DataDocumento;
                    boletoImpressao.DataProcessamento = boleto.Boleto.DataProcessamento;
                    boletoImpressao.Desconto = boleto.Boleto.ValorDesconto;
                    boletoImpressao.LocalPagamento = boleto.Boleto.LocalPagamento;
                    boletoImpressao.MultaJuros = boleto.Boleto.ValorMulta;
                    // NossoNumero "1234567" prints as the current two-digit year, a slash, then
                    // "123456-7", and it needs at least seven characters. Because the prefix comes
                    // from DateTime.Now, reprinting an older slip after the year changes shows the
                    // new year.
                    boletoImpressao.NossoNumero = (DateTime.Now.ToString("yy") + "/") + boleto.Boleto.NossoNumero.Substring(0, 6) + "-" + boleto.Boleto.NossoNumero.Substring(6, 1);
                    boletoImpressao.NumeroDocumento = boleto.Boleto.NumeroDocumento;
                    boletoImpressao.OutrasDeducoes = boleto.Boleto.OutrosDescontos;
                    boletoImpressao.OutrosAcrescimos = boleto.Boleto.OutrosAcrescimos;
                    boletoImpressao.ValorCobrado = boleto.Boleto.ValorCobrado;
                    boletoImpressao.ValorDocumento = boleto.Boleto.ValorBoleto;
                    boletoImpressao.Vencimento = boleto.Boleto.DataVencimento;
                    boletoImpressao.RazaoSocialCedente = boleto.Boleto.Cedente.Nome;
                    boletoImpressao.EspecieMoeda = "R$";

                    #region Cedente
                    //Incluido
                    if (boleto.Boleto.Cedente != null)
                    {
                        var enderecoCedente = string.Empty;

                        if (boleto.Boleto.Cedente.Endereco != null)
                        {
                            enderecoCedente = string.Format("{0} - {1}/{2} - CEP: {3}", boleto.Boleto.Cedente.Endereco.Logradouro, boleto.Boleto.Cedente.Endereco.Cidade, boleto.Boleto.Cedente.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Cedente.Endereco.CEP));
                            boletoImpressao.EnderecoCedente = enderecoCedente;
                        }


                        StringBuilder agencaiCodCedente = new StringBuilder();
                        agencaiCodCedente.Append(boleto.Boleto.Cedente.ContaBancaria.Agencia);
                        agencaiCodCedente.Append("/");
                        // Same split as the Sicoob mapper: CodCedente without its last character,
                        // a hyphen, then that last character. An empty CodCedente throws.
                        agencaiCodCedente.Append(boleto.Boleto.CodCedente.Substring(0, boleto.Boleto.CodCedente.Length - 1));
                        agencaiCodCedente.Append("-");
                        agencaiCodCedente.Append(boleto.Boleto.CodCedente.Substring(boleto.Boleto.CodCedente.Length - 1, 1));

                        boletoImpressao.AgenciaCedente = agencaiCodCedente.ToString();

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCpf(boleto.Boleto.Cedente.CPFCNPJ);

                        if (boleto.Boleto.Cedente.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjCedente = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Cedente.CPFCNPJ);
                    }

                    #endregion

                    #region Banco
                    //Incluido
                    if (boleto.Boleto.Banco != null)
                    {
                        // Codigo 748 gives the label "748-0".
                        boletoImpressao.CodigoBanco = String.Format("{0}-{1}", boleto.Boleto.Banco.Codigo.ToString().PadLeft(3, '0'), "0");
                    }
                    #endregion

                    #region EspecieDocumento
                    if (boleto.Boleto.EspecieDocumento != null)
                        boletoImpressao.EspecieDocumento = boleto.Boleto.EspecieDocumento.Sigla;
                    #endregion

                    #region Sacado

                    if (boleto.Boleto.Sacado != null)
                    {
                        boletoImpressao.RazaoSocialSacado = boleto.Boleto.Sacado.Nome;

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 11)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCpf(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.CPFCNPJ.Length == 14)
                            boletoImpressao.CpfCnpjSacado = UNI4Library.Util.FormatarCnpj(boleto.Boleto.Sacado.CPFCNPJ);

                        if (boleto.Boleto.Sacado.Endereco != null)
                        {
                            var enderecoSacado = string.Format("{0}  Nº {1} {2} - {3}/{4} - CEP: {5}", boleto.Boleto.Sacado.Endereco.End, boleto.Boleto.Sacado.Endereco.Numero, boleto.Boleto.Sacado.Endereco.Complemento, boleto.Boleto.Sacado.Endereco.Cidade, boleto.Boleto.Sacado.Endereco.UF, UNI4Library.Util.FormatarCep(boleto.Boleto.Sacado.Endereco.CEP));
                            boletoImpressao.EnderecoSacado = enderecoSacado;
                        }
                    }
                    #endregion

                    boletoImpressao.Instrucoes = boleto.Boleto.GerarIntrucoesComVariaveis(boleto.Boleto);

                    if (boleto.Boleto.CodigoBarra.LinhaDigitavel != null)
                        boletoImpressao.CodigoBarrasNumero = boleto.Boleto.CodigoBarra.LinhaDigitavel;

                    string tempFile = System.IO.Path.GetTempFileName();

                    C2of5i codigoBarras = new C2of5i(boleto.Boleto.CodigoBarra.Codigo, 1, 50, boleto.Boleto.CodigoBarra.Codigo.Length);
                    using (Image imagemCodigoBarras = codigoBarras.ToBitmap())
                        imagemCodigoBarras.Save(tempFile);

                    using (Image img = Image.FromFile(tempFile))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        boletoImpressao.CodigoBarras = ms.ToArray();
                    }
                    File.Delete(tempFile);

                    boletosImpressao.Add(boletoImpressao);
                }

            }

            return boletosImpressao;
        }
        #endregion

        /// <summary>
        /// Builds one BoletoBancario for a stored FIN_Boleto by having GerarBoleto produce the slip
        /// from its id and bank code. With a null boleto the returned object has no Boleto set, and
        /// the mappers skip such entries. A non-null boleto must have its Banco set, and
        /// Codigo_Banco must parse as a 16-bit integer.
        /// </summary>
        public static BoletoBancario RetornaBoletoImpressao(ISession session, Lansazo.Dominio.Entidades.Financeiro.FIN_Boleto boleto)
        {
            BoletoNet.Boleto boletoUtilizar = new BoletoNet.Boleto();
            BoletoBancario boletosParaImpressao = new BoletoBancario();
            string layout = string.Empty;

            if (boleto != null)
            {

                if (boleto.Config_Boleto != null)
                    layout = boleto.Config_Boleto.Layout_Carne;

                // GerarBoleto returns null when the id is not found or the code matches no case.
                // That null becomes the Boleto below, so ImprimirBoletos' mappers leave the entry
                // out. The remessa sequence argument is passed as zero.
                boletoUtilizar = ImpressaoBoletoHelper.GerarBoleto(session, boleto.Id_Boleto, boleto.Banco.Codigo_Banco, 0);
                
                boletosParaImpressao = new BoletoBancario();
                // Convert.ToInt16 parses the string, so "001" gives 1 and "756" gives 756;
                // non-numeric text throws FormatException.
                boletosParaImpressao.CodigoBanco = Convert.ToInt16(boleto.Banco.Codigo_Banco);
                boletosParaImpressao.Boleto = boletoUtilizar;                                
            }

            return boletosParaImpressao;
        }

        /// <summary>
        /// Looks the id up through the session first and returns null when no FIN_Boleto exists. A
        /// new Boleto instance then acts as the generator. Each bank's method takes a list of ids,
        /// here holding only idBoleto, and the Boleto of the first result is returned.
        /// </summary>
        private static BoletoNet.Boleto GerarBoleto(ISession session, int idBoleto, string codBanco, int numSeqArqRemessa)
        {
            Boleto boleto = new Boleto();
            List<Int32> bolIds = new List<int>();

            var objBoleto = session.Get<Lansazo.Dominio.Entidades.Financeiro.FIN_Boleto>(idBoleto);

            if (objBoleto == null) return null;

            // The generators work on id lists, so the single id is wrapped in a one-element list.
            bolIds.Add(idBoleto);

            // The codes match the cases in ImprimirBoletos and are compared as exact strings, so
            // they must keep their leading zeros. If a generator returns no entries,
            // FirstOrDefault yields null and reading .Boleto throws.
            switch (codBanco)
            {
                case "001":
                    return boleto.GeraBoletoBancoDoBrasil(bolIds).FirstOrDefault().Boleto;

                case "033":
                    return boleto.GerarBoletoSantander(bolIds).FirstOrDefault().Boleto;

                case "041":
                    return boleto.GeraBoletoBanrisul(bolIds).FirstOrDefault().Boleto;

                case "104":
                    return boleto.GeraBoletoCaixa(bolIds).FirstOrDefault().Boleto;

                case "237":
                    return boleto.GeraBoletoBradesco(bolIds).FirstOrDefault().Boleto;

                case "341":
                    return boleto.GeraBoletoItau(bolIds).FirstOrDefault().Boleto;

                case "756":
                    return boleto.GerarBoletoSicoob(bolIds).FirstOrDefault().Boleto;

                case "133":
                    return boleto.GeraBoletoCresol(bolIds).FirstOrDefault().Boleto;
                    
                case "748":
                    return boleto.GerarBoletoSicredi(bolIds).FirstOrDefault().Boleto;
                // An unknown bank code returns null, the same as a missing id, so callers cannot
                // tell the two cases apart from the result.
                default:
                    return null;
            }
        }
        
    }

    
}
