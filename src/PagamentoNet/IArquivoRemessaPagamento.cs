/*
 * ValidarArquivoRemessaPagamento reports problems through an out message.
 * GerarArquivoRemessaPagamento writes the lines to the given stream. In the tests, each written
 * line is also raised through LinhaDeArquivoGerada.
 */
using System;
using System.IO;
using BoletoNet;

namespace PagamentoNet
{
    public interface IArquivoRemessaPagamento
    {
        event EventHandler<PagamentoLinhaDeArquivoGeradaArgs> LinhaDeArquivoGerada;

        bool ValidarArquivoRemessaPagamento(string numeroConvenio, IBanco banco, Cedente cedente, Pagamentos pagamentos, int numeroArquivoRemessa, out string mensagem);
        void GerarArquivoRemessaPagamento(string numeroConvenio, IBanco banco, Cedente cedente, Pagamentos pagamentos, Stream arquivo, int numeroArquivoRemessa);
    }
}
