/*
 * Contract for reading a payment return from a stream, with read lines reported through
 * LinhaDeArquivoLida.
 */
using System;
using System.IO;
using BoletoNet;

namespace PagamentoNet
{
    public interface IArquivoRetornoPagamento
    {
        event EventHandler<PagamentoLinhaDeArquivoLidaArgs> LinhaDeArquivoLida;

        TipoArquivo TipoArquivo { get; }

        void LerArquivoRetorno(IBanco banco, Stream arquivo);
    }
}
