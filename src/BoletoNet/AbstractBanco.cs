using System;
using PagamentoNet;

namespace BoletoNet
{
    /// <summary>
    /// Base dos bancos: as regras FEBRABAN comuns a todos e os membros que cada banco implementa.
    /// </summary>
    public abstract class AbstractBanco
    {
        #region Propriedades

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
            int dias = (boleto.DataVencimento.Date - new DateTime(1997, 10, 7)).Days;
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
                int produto = (int)Char.GetNumericValue(sequencia[i]) * peso;
                soma += produto / 10 + produto % 10;
                peso = peso == 2 ? 1 : 2;
            }
            return (10 - soma % 10) % 10;
        }

        #endregion Regras FEBRABAN

        #region Boleto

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

        public virtual bool ValidarRemessaPagamento(TipoArquivo tipoArquivo, string numeroConvenio, IBanco banco, Cedente cedente, Pagamentos pagamentos, int numeroArquivoRemessa, out string mensagem)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        public virtual string GerarHeaderRemessaPagamento(string numeroConvenio, Cedente cedente, TipoArquivo tipoArquivo, int numeroArquivoRemessa)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        public virtual string GerarHeaderLotePagamento(Pagamento pagamento, int numeroRegistro, TipoArquivo tipoArquivo)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        public virtual string GerarDetalheRemessaPagamento(Pagamento pagamento, int numeroRegistro, TipoArquivo tipoArquivo)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        public virtual string GerarDetalheSegmentoRemessaPagamento(Pagamento pagamento, int numeroRegistro)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        public virtual string GerarTrailerLoteRemessa(int numeroRegistro)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        public virtual string GerarTrailerRemessaPagamentoLote(int numeroRegistro, decimal valorTotal)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        public virtual string GerarTrailerLoteRemessaPagamento(int numeroRegistro, int numeroLote)
        {
            throw new NotImplementedException("Função não implementada.");
        }

        #endregion Remessa de Pagamento
    }
}
