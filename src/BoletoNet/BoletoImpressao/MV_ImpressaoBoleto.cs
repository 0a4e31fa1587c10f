/*
 * Holds the data printed on one boleto: payment place, dates, the cedente's and sacado's names,
 * tax ids and addresses, the amount fields, and the barcode as digits plus image bytes. It has no
 * logic. Callers set every value, and nothing is checked, derived or kept consistent between
 * properties.
 */
using System;

namespace BoletoNet.BoletoImpressao
{
	public class MV_ImpressaoBoleto
	{
		#region [ registro ]

		#region [ MV_ImpressaoBoleto() ]

		/// <summary>
		/// Construtor da classe
		/// </summary>
		public MV_ImpressaoBoleto()
		{
		}

		#endregion [ Construtor da Classe ]

		#endregion [ registro ]

		#region [ manual ]

		#region [ Propriedades ]

		public string LocalPagamento { get; set; }

		/// <summary>
		/// Left unset, this and the other DateTime properties read as DateTime.MinValue, which
		/// would print as a real date.
		/// </summary>
		public DateTime Vencimento { get; set; }

		public string RazaoSocialCedente { get; set; }

		public string CpfCnpjCedente { get; set; }

		public string AgenciaCedente { get; set; }

		public string CNPJAgencia { get; set; }

		public string EnderecoCedente { get; set; }

		public DateTime DataDocumento { get; set; }

		public string NumeroDocumento { get; set; }

		public string EspecieDocumento { get; set; }
		
		public string Aceite { get; set; }

		public DateTime DataProcessamento { get; set; }

		public string NossoNumero { get; set; }

		public string EspecieMoeda { get; set; }

		public string Carteira { get; set; }

		public decimal ValorDocumento { get; set; }

		public decimal Desconto { get; set; }

		public decimal OutrasDeducoes { get; set; }

		public decimal MultaJuros { get; set; }

		public decimal OutrosAcrescimos { get; set; }

		/// <summary>
		/// This is not computed from ValorDocumento, Desconto, OutrasDeducoes, MultaJuros or
		/// OutrosAcrescimos, so the caller must supply it.
		/// </summary>
		public decimal ValorCobrado { get; set; }

		public string CodigoBarrasNumero { get; set; }

		public string CodigoBanco { get; set; }
		
		/// <summary>
		/// The setter stores the array reference it is given, so later changes to that array show
		/// through here.
		/// </summary>
		public byte[] LogoBanco { get; set; }

		public byte[] CodigoBarras { get; set; }

		public string RazaoSocialSacado { get; set; }

		public string CpfCnpjSacado { get; set; }

		public string UfSacado { get; set; }

		public string CepSacado { get; set; }

		public string EnderecoSacado { get; set; }

		public string RazaoSocialSacadorAvalista { get; set; }

		public string CpfCnpjSacadorAvalista { get; set; }

		private string _informativo;
		/// <summary>
		/// This is virtual with an explicit backing field, so a subclass can override how it is
		/// read or stored.
		/// </summary>
		public virtual string Informativo
		{
			get { return this._informativo; }
			set { this._informativo = value; }
		}

		private string _instrucoes;
		public virtual string Instrucoes
		{
			get { return this._instrucoes; }
			set { this._instrucoes = value; }
		}
		#endregion [ Propriedades ]

		#endregion [ manual ]
	}
}
