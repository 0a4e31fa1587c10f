namespace PagamentoNet
{
    /// <summary>
    /// Os tipos de linha que a remessa de pagamentos escreve.
    /// </summary>
    public enum EnumTipodeLinha
    {
        HeaderDeArquivo,
        HeaderDeLote,
        DetalheSegmentoA,
        DetalheSegmentoJ,
        DetalheSegmentoJ52,
        TraillerDeLote,
        TraillerDeArquivo
    }
}
