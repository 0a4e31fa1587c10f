using System;
using System.Text;

namespace BoletoNet
{
    /// <summary>
    /// Formatação dos campos das linhas dos arquivos e do código de barras.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Converte o texto em número; um texto que não é número dá 0.
        /// </summary>
        public static long ToInt64(string valor)
        {
            long numero;
            return long.TryParse(valor, out numero) ? numero : 0;
        }

        #region FormatCode

        /// <summary>
        /// Completa um campo numérico com zeros à esquerda até o tamanho. Não corta.
        /// </summary>
        public static string FormatCode(string texto, int tamanho)
        {
            return FormatCode(texto, "0", tamanho, true);
        }

        /// <summary>
        /// Completa um campo de texto com o caractere à direita até o tamanho. Não corta.
        /// </summary>
        public static string FormatCode(string texto, string caractere, int tamanho)
        {
            return FormatCode(texto, caractere, tamanho, false);
        }

        /// <summary>
        /// Completa o texto com o caractere até o tamanho, à esquerda ou à direita. Um texto mais
        /// longo que o tamanho sai inteiro.
        /// </summary>
        public static string FormatCode(string texto, string caractere, int tamanho, bool aEsquerda)
        {
            texto = texto ?? string.Empty;
            return aEsquerda ? texto.PadLeft(tamanho, caractere[0]) : texto.PadRight(tamanho, caractere[0]);
        }

        #endregion FormatCode

        /// <summary>
        /// Ajusta o texto a um campo: corta o que passa de tamanhoMaximo a partir de posicaoInicial
        /// e completa com o caractere até tamanhoMinimo, à esquerda ou à direita.
        /// </summary>
        public static string FitStringLength(string texto, int tamanhoMaximo, int tamanhoMinimo, char caractere, int posicaoInicial, bool cortar, bool completar, bool aEsquerda)
        {
            texto = texto ?? string.Empty;
            if (cortar && texto.Length > tamanhoMaximo)
                texto = texto.Substring(posicaoInicial, Math.Min(tamanhoMaximo, texto.Length - posicaoInicial));
            if (completar && texto.Length < tamanhoMinimo)
                texto = aEsquerda ? texto.PadLeft(tamanhoMinimo, caractere) : texto.PadRight(tamanhoMinimo, caractere);
            return texto;
        }

        /// <summary>
        /// Troca cada letra acentuada pela letra sem acento e qualquer outro caractere fora do ASCII
        /// por um espaço, um por um, para que a linha mantenha o tamanho.
        /// </summary>
        public static string SubstituiCaracteresEspeciais(string linha)
        {
            var resultado = new StringBuilder(linha.Length);
            foreach (char caractere in linha)
            {
                char semAcento = caractere.ToString().Normalize(NormalizationForm.FormD)[0];
                resultado.Append(semAcento < 128 ? semAcento : ' ');
            }
            return resultado.ToString();
        }

        /// <summary>
        /// Preenche, em ordem, cada posição da máscara marcada com o caractere marcador com o
        /// próximo caractere do valor.
        /// </summary>
        public static string Transform(string valor, string mascara, char marcador)
        {
            var resultado = new StringBuilder(mascara.Length);
            int posicao = 0;
            foreach (char caractere in mascara)
                resultado.Append(caractere == marcador && posicao < valor.Length ? valor[posicao++] : caractere);
            return resultado.ToString();
        }
    }
}
