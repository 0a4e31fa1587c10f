/*
 * Holds the data of one payment: its dates, amounts, the nosso número and its digit, the digitable
 * line, the cedente, the favorecido, the bank and the remittance flags. Each constructor fills a
 * different subset of fields, and the field initializers supply defaults for the rest. Which
 * constructor is used therefore decides what must still be set through properties. Before the
 * object is used, Valida checks the cedente and the payment date and fills in a missing document
 * date, and FormataCampos resets the currency quantity. EspecieDocumento and Demonstrativos are
 * created on first read rather than at construction.
 */
namespace PagamentoNet
{
    #region System

    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    #endregion System

    #region BoletoNet

    using BoletoNet;

    #endregion BoletoNet

    /// <summary>
    /// Summary description for Pagamento.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    public class Pagamento
    {
        #region Variáveis locais

        /// <summary>
        /// Created once and exposed read-only through CodigoBarra, so every caller works on the
        /// same instance.
        /// </summary>
        private readonly CodigoBarra _codigoBarra = new CodigoBarra();
        private string _nossoNumero = string.Empty;
        private string _digitoNossoNumero = string.Empty;
        private string _linhaDigitavel = string.Empty;
        /// <summary>
        /// DateTime fields that are never assigned stay at DateTime.MinValue, and Valida treats
        /// that value as "not informed".
        /// </summary>
        private DateTime _dataVencimento;
        /// <summary>
        /// These initializers run before any constructor body, so every payment starts with a
        /// quantity of 1, species "R$" and currency 9 unless they are changed later; FormataCampos
        /// later sets the quantity to 0.
        /// </summary>
        private int _quantidadeMoeda = 1;
        private string _valorMoeda = string.Empty;
        private string _especie = "R$";
        private IEspecieDocumento _especieDocumento;
        private int _moeda = 9;
        private DateTime _dataDocumento;
        private DateTime _dataPagamento;
        private string _numeroDocumento = string.Empty;
        private string _usoBanco = string.Empty;
        private Cedente _cedente;
        /// <summary>
        /// Each payment gets its own account instance here, so the null check on ContaBancaria in
        /// Pagamentos.Add only fails if the property is explicitly set to null.
        /// </summary>
        private ContaBancaria _contaBancaria = new ContaBancaria();
        private Favorecido _favorecido;
        private int _categoria;
        private IBanco _banco;
        private decimal _valorPagamento;
        private decimal _valorDesconto;
        private decimal _valorCobrado;
        private decimal _percJurosMora;
        private decimal _jurosMora;
        private string _codJurosMora = string.Empty;
        private short _modalidadeCobranca = 0;
        private short _numeroDiasBaixa = 0;
        private string _tipoModalidade = string.Empty;
        private string _numeroControle;
        private string _Segmento;
        private bool _Alterado;
        private bool _EmRemessa;
        private Remessa _remessa;
        private ObservableCollection<DemonstrativoValoresBoleto.GrupoDemonstrativo> _demonstrativos;

        #endregion Variáveis locais

        #region Construtores

        public Pagamento()
        {
        }

        /// <summary>
        /// This is the only constructor that sets the favorecido and the document species. It
        /// leaves DataPagamento unset, so Valida throws until that property is assigned.
        /// </summary>
        public Pagamento(DateTime dataVencimento, decimal valorPagamento, string nossoNumero, Cedente cedente, IEspecieDocumento especieDocumento,Favorecido favorecido)
        {
            this._nossoNumero = nossoNumero;
            this._dataVencimento = dataVencimento;
            this._valorPagamento = valorPagamento;
            this._cedente = cedente;
            this._especieDocumento = especieDocumento;
            _favorecido = favorecido;
        }

		
		/// <summary>
		/// This is the only constructor that sets DataPagamento, so a payment built this way passes
		/// Valida's date check as long as the cedente is not null and dataPagamento is not
		/// DateTime.MinValue.
		/// </summary>
		public Pagamento(decimal valorPagamento, string nossoNumero, Cedente cedente, string linhaDigitavel, DateTime dataVencimento, DateTime dataPagamento)
        {
            this._nossoNumero = nossoNumero;
            this._valorPagamento = valorPagamento;
            this._cedente = cedente;
            this._linhaDigitavel = linhaDigitavel;
            this._dataVencimento = dataVencimento;
            this._dataPagamento = dataPagamento;
        }

		public Pagamento(DateTime dataVencimento, decimal valorPagamento, string nossoNumero, Cedente cedente, string linhaDigitavel)
        {
            this._nossoNumero = nossoNumero;
            this._dataVencimento = dataVencimento;
            this._valorPagamento = valorPagamento;
            this._cedente = cedente;
            this._linhaDigitavel = linhaDigitavel;
        }

        public Pagamento(DateTime dataVencimento, decimal valorPagamento, string nossoNumero, string digitoNossoNumero, Cedente cedente)
        {
            this._nossoNumero = nossoNumero;
            this._digitoNossoNumero = digitoNossoNumero;
            this._dataVencimento = dataVencimento;
            this._valorPagamento = valorPagamento;
            this._cedente = cedente;
        }		
        
        /// <summary>
        /// Builds a new Cedente around a new account made from the agency and account strings. The
        /// payment's own ContaBancaria property is not touched and still holds its default
        /// instance.
        /// </summary>
        public Pagamento(DateTime dataVencimento, decimal valorPagamento, string nossoNumero, string agencia, string conta)
        {
            this._nossoNumero = nossoNumero;
            this._dataVencimento = dataVencimento;
            this._valorPagamento = valorPagamento;
            this._cedente = new Cedente(new ContaBancaria(agencia, conta));
        }

        #endregion Construtores

        #region Demonstrativos

        public ObservableCollection<DemonstrativoValoresBoleto.GrupoDemonstrativo> Demonstrativos
        {
            get
            {
                // Creates the empty collection on first access, so the getter never returns null
                // and callers can add groups without a null check.
                return _demonstrativos ?? (_demonstrativos = new ObservableCollection<DemonstrativoValoresBoleto.GrupoDemonstrativo>());
            }
        }

        #endregion

        #region Propriedades

        public int Categoria
        {
            get { return _categoria; }
            set { _categoria = value; }
        }
		
        public DateTime DataVencimento
        {
            get { return _dataVencimento; }
            set { _dataVencimento = value; }
        }

        public decimal ValorPagamento
        {
            get { return _valorPagamento; }
            set { _valorPagamento = value; }
        }

        public decimal ValorCobrado
        {
            get { return _valorCobrado; }
            set { _valorCobrado = value; }
        }

        public int QuantidadeMoeda
        {
            get { return _quantidadeMoeda; }
            set { _quantidadeMoeda = value; }
        }

        public string ValorMoeda
        {
            get { return _valorMoeda; }
            set { _valorMoeda = value; }
        }

        public string Especie
        {
            get { return _especie; }
            set { _especie = value; }
        }

        public IEspecieDocumento EspecieDocumento
        {
            // The default species is built from the current Banco and then cached, so Banco should
            // be assigned before the first read; changing Banco afterwards does not rebuild it.
            get { return _especieDocumento ?? (_especieDocumento = new BoletoNet.EspecieDocumento().DuplicataMercantil(this.Banco)); }
            set { _especieDocumento = value; }
        }

        public DateTime DataDocumento
        {
            get { return _dataDocumento; }
            set { _dataDocumento = value; }
        }
		
		public DateTime DataPagamento
        {
            get { return _dataPagamento; }
            set { _dataPagamento = value; }
        }

        public string NumeroDocumento
        {
            get { return _numeroDocumento; }
            set { _numeroDocumento = value; }
        }

        public string DigitoNossoNumero
        {
            get { return _digitoNossoNumero; }
            set { _digitoNossoNumero = value; }
        }

        public string NossoNumero
        {
            get { return _nossoNumero; }
            set { _nossoNumero = value; }
        }

        public string LinhaDigitavel
        {
            get { return _linhaDigitavel; }
            set { _linhaDigitavel = value; }
        }

        public int Moeda
        {
            get { return _moeda; }
            set { _moeda = value; }
        }

        public Cedente Cedente
        {
            get { return _cedente; }
            set { _cedente = value; }
        }

        /// <summary>
        /// Read-only, so the barcode object can be filled in place but never replaced.
        /// </summary>
        public CodigoBarra CodigoBarra
        {
            get { return _codigoBarra; }
        }

        public IBanco Banco
        {
            get { return _banco; }
            set
            {
                _banco = value;
            }
        }

        public ContaBancaria ContaBancaria
        {
            get { return _contaBancaria; }
            set { _contaBancaria = value; }
        }

        public decimal ValorDesconto
        {
            get { return _valorDesconto; }
            set { _valorDesconto = value; }
        }

        public Favorecido Favorecido
        {
            get { return _favorecido; }
            set { _favorecido = value; }
        }

        public Cedente Avalista { get; set; }

        public string UsoBanco
        {
            get { return _usoBanco; }
            set { _usoBanco = value; }
        }

        public decimal PercJurosMora
        {
            get { return _percJurosMora; }
            set { _percJurosMora = value; }
        }

        public decimal JurosMora
        {
            get { return _jurosMora; }
            set { _jurosMora = value; }
        }

        public string CodJurosMora
        {
            get { return _codJurosMora; }
            set { _codJurosMora = value; }
        }

        public string TipoModalidade
        {
            get { return _tipoModalidade; }
            set { _tipoModalidade = value; }
        }

        public short ModalidadeCobranca
        {
            get { return _modalidadeCobranca; }
            set { _modalidadeCobranca = value; }
        }

        public short NumeroDiasBaixa
        {
            get { return _numeroDiasBaixa; }
            set { _numeroDiasBaixa = value; }
        }

        public IBancoCarteira BancoCarteira {get;set;}

        /// <summary>
        /// Remessa do pagamento
        /// </summary>
        public Remessa Remessa
        {
            get { return _remessa; }
            set { _remessa = value; }
        }


        /// <summary>
        /// Numero de controle
        /// </summary>
        public string NumeroControle
        {
            get { return _numeroControle; }
            set { _numeroControle = value; }
        }

        public bool Alterado
        {
            get { return _Alterado; }
            set { _Alterado = value; }
        }

        public bool EmRemessa
        {
            get { return _EmRemessa; }
            set { _EmRemessa = value; }
        }

        public string Segmento
        {
            get { return _Segmento; }
            set { _Segmento = value; }
        }
		
        #endregion Propriedades

        #region Métodos

        /// <summary>
		/// Faz algumas validações no pagamento para verificar se os parâmetros necessários foram informados
		/// </summary>
		public void Valida()
		{
 			// The cedente is checked first, so a missing cedente throws before DataDocumento is
 			// defaulted.
 			if(this.Cedente == null)
				throw new System.Exception("Cedente não cadastrado.");

			// An unset document date is filled with the current local time rather than rejected.
			// For example, a payment built with the five-argument constructor gets DataDocumento =
			// DateTime.Now here.
			if(this.DataDocumento == DateTime.MinValue)
				this.DataDocumento = DateTime.Now;

            // Unlike the document date, a missing payment date is an error. Only the constructor
            // that takes dataPagamento, or an explicit assignment, avoids this exception.
            if (this.DataPagamento == DateTime.MinValue)
                throw new System.Exception("Data do Pagamento inválida");

		}

        /// <summary>
        /// Overwrites QuantidadeMoeda with 0, replacing the initial value of 1. Any failure is
        /// rethrown as a general exception that carries the original as InnerException.
        /// </summary>
        public void FormataCampos()
        {
            //Campos relacionados a Moeda
            try
            {
                this.QuantidadeMoeda = 0;

            }
            catch (Exception ex)
            {
                throw new Exception("Erro durante a formatação dos campos.", ex);
            }
        }

        #endregion Métodos
    }
}
