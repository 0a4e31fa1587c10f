/*
 * Tests boleto handling for bank 85. A shared sample boleto is validated to check its bar code,
 * digitable line and default dates. A nosso número of 0 must be rejected with a fixed message. The
 * due-date factor is checked on both sides of its wrap from 9999 back to 1000.
 */
using System;
using BoletoNet;
using Xunit;

namespace BoletoNet.Tests
{
    public class BoletoAilosTests
    {
        /// <summary>
        /// Builds a fresh boleto on every call, so each test can change it without affecting the
        /// others.
        /// </summary>
        internal static Boleto NovoBoleto()
        {
            return new Boleto
            {
                Cedente = new Cedente(new ContaBancaria("0101", "1234567") { DigitoAgencia = "2", DigitoConta = "8" })
                {
                    Nome = "Empresa Exemplo",
                    CPFCNPJ = "12345678000195",
                    Convenio = 123456
                },
                Carteira = "1",
                NossoNumero = "12345678000000123",
                NumeroDocumento = "DOC123",
                DataVencimento = new DateTime(2025, 3, 10),
                ValorBoleto = 150.75m
            };
        }

        [Fact]
        public void ValidaBoleto_preenche_codigo_de_barras_e_linha_digitavel()
        {
            var boleto = NovoBoleto();

            new Banco(85).ValidaBoleto(boleto);

            // 085, 9, DV 1, fator 1016 (10/03/2025), 150,75, convênio, conta com dígito, nosso número, carteira.
            Assert.Equal("08591101600000150751234561234567800000012301", boleto.CodigoBarra.Codigo);
            // The first three groups carry 0859 and the 25-character free field, each closed by
            // its own check digit: 7, 0 and 8. The fourth group is the bar code's general check
            // digit 1. The fifth group is factor 1016 followed by the amount.
            Assert.Equal("08591.23457 61234.567800 00000.123018 1 10160000015075", boleto.CodigoBarra.LinhaDigitavel);
            Assert.Equal(DateTime.Today, boleto.DataProcessamento.Date);
            Assert.Equal(DateTime.Today, boleto.DataDocumento.Date);
        }

        [Fact]
        public void ValidaBoleto_recusa_nosso_numero_zero()
        {
            var boleto = NovoBoleto();
            boleto.NossoNumero = "0";

            // ThrowsAny is used because only the message is pinned, not the exception type.
            var erro = Assert.ThrowsAny<Exception>(() => new Banco(85).ValidaBoleto(boleto));
            Assert.Equal("Nosso número inválido", erro.Message);
        }

        [Theory]
        [InlineData(2025, 2, 21, 9999)]
        [InlineData(2025, 2, 22, 1000)]
        public void FatorVencimento_recomeca_em_1000_em_22_02_2025(int ano, int mes, int dia, int fator)
        {
            var boleto = new Boleto { DataVencimento = new DateTime(ano, mes, dia) };

            Assert.Equal(fator, AbstractBanco.FatorVencimento(boleto));
        }
    }
}
