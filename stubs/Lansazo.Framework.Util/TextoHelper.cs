// Stand-in for the maker's framework Lansazo.Framework.Util, which can't be had: only the member that BoletoNet calls.
using System.Globalization;
using System.Text;

namespace Lansazo.Framework.Util
{
    public static class TextoHelper
    {
        /// <summary>
        /// Devolve o texto sem acentos e só com letras, dígitos e espaços.
        /// </summary>
        public static string RemoverCaracteresEspeciais(string texto)
        {
            var resultado = new StringBuilder(texto.Length);
            foreach (char caractere in texto.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(caractere) == UnicodeCategory.NonSpacingMark)
                    continue;
                if (char.IsLetterOrDigit(caractere) || caractere == ' ')
                    resultado.Append(caractere);
            }
            return resultado.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
