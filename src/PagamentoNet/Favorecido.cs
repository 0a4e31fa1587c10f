/*
 * Holds a payment's payee: name, CPF/CNPJ, bank code, branch and account with their check digits,
 * and address. The document number is stored as given, mask included. CPFCNPJ returns it with
 * dots, dashes and slashes removed, and CPFCNPJcomMascara returns it unchanged.
 */
using System;
using System.ComponentModel;
using BoletoNet;

namespace PagamentoNet
{
    /// <summary>
    /// Representa um favorecido do pagamento.
    /// </summary>
    [Serializable, Browsable(false)]
    public class Favorecido
    {
        #region Variáveis

        private string _nome;
        private string _cpfcnpj;
        private string _codigoBanco;
        private string _agencia;
        private string _dvAgencia;
        private string _conta;
        private string _dvConta;
        private BoletoNet.Endereco _endereco;

        #endregion

        #region Construtores

        public Favorecido()
        {
        }

        /// <summary>
        /// The constructors store the CPF/CNPJ without the length check that the CPFCNPJ setter
        /// applies.
        /// </summary>
        public Favorecido(string cpfcnpj, string nome)
        {
            _cpfcnpj = cpfcnpj;
            _nome = nome;
        }

        public Favorecido(string cpfcnpj, string nome, string agencia, string digitoAgencia, string conta, string digitoConta)
            : this(cpfcnpj, nome)
        {
            _agencia = agencia;
            _dvAgencia = digitoAgencia;
            _conta = conta;
            _dvConta = digitoConta;
        }

        /// <summary>
        /// DigitoAgencia stays null with this overload and the next; the next also leaves
        /// DigitoConta null.
        /// </summary>
        public Favorecido(string cpfcnpj, string nome, string agencia, string conta, string digitoConta)
            : this(cpfcnpj, nome)
        {
            _agencia = agencia;
            _conta = conta;
            _dvConta = digitoConta;
        }

        public Favorecido(string cpfcnpj, string nome, string agencia, string conta)
            : this(cpfcnpj, nome)
        {
            _agencia = agencia;
            _conta = conta;
        }

        #endregion Construtores

        #region Propriedades

        public string CPFCNPJ
        {
            // Throws NullReferenceException when no CPF/CNPJ was set, as after the parameterless
            // constructor.
            get { return _cpfcnpj.Replace(".", "").Replace("-", "").Replace("/", ""); }
            set
            {
                // Only ".", "-" and "/" are removed before the length check, so any other
                // character counts toward the length. For example, "123.456.789-01" leaves 11
                // characters and is accepted. A null value throws from Replace.
                string cpfcnpj = value.Replace(".", "").Replace("-", "").Replace("/", "");

                if (cpfcnpj == null || (cpfcnpj.Length != 11 && cpfcnpj.Length != 14))
                    throw new ArgumentException("O CPF/CNPJ inválido. Utilize 11 dígitos para CPF ou 14 para CNPJ.");

                // The unstripped value is stored, so CPFCNPJcomMascara keeps the mask.
                _cpfcnpj = value;
            }
        }

        public string CPFCNPJcomMascara
        {
            get { return _cpfcnpj; }
            // Assigns without any check, unlike CPFCNPJ.
            set { _cpfcnpj = value; }
        }
        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public Endereco Endereco
        {
            get { return _endereco; }
            set { _endereco = value; }
        }

        public string CodigoBanco
        {
            get { return _codigoBanco; }
            set { _codigoBanco = value; }
        }

        public string Agencia
        {
            get { return _agencia; }
            set { _agencia = value; }
        }

        public string DigitoAgencia
        {
            get { return _dvAgencia; }
            set { _dvAgencia = value; }
        }

        public string Conta
        {
            get { return _conta; }
            set { _conta = value; }
        }

        public string DigitoConta
        {
            get { return _dvConta; }
            set { _dvConta = value; }
        }

        #endregion
    }
}
