namespace PagamentoNet
{
    /// <summary>
    /// Os tipos de linha que a leitura do retorno de pagamentos reconhece.
    /// </summary>
    public enum EnumTipodeLinhaLida
    {
        HeaderDeArquivo,
        HeaderDeLote,
        DetalheSegmentoJ,
        TraillerDeLote,
        TraillerDeArquivo
    }
}
