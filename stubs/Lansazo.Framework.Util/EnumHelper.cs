// Stand-in for the maker's framework Lansazo.Framework.Util, which can't be had: only the member that BoletoNet calls.
using System;
using System.ComponentModel;
using System.Reflection;

namespace Lansazo.Framework.Util
{
    public static class EnumHelper
    {
        /// <summary>
        /// Texto do atributo [Description] do membro do enum, ou o nome do membro quando ele não tem um.
        /// </summary>
        public static string RetornaDescricaoEnum(Enum valor)
        {
            FieldInfo campo = valor.GetType().GetField(valor.ToString());
            DescriptionAttribute descricao = campo == null ? null : campo.GetCustomAttribute<DescriptionAttribute>();
            return descricao == null ? valor.ToString() : descricao.Description;
        }
    }
}
