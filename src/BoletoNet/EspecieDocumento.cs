namespace BoletoNet
{
    public class EspecieDocumento : IEspecieDocumento
    {
        public int Codigo { get; set; }

        /// <summary>
        /// Duplicata Mercantil tem o código 2 em todas as espécies de documento dos bancos.
        /// </summary>
        public IEspecieDocumento DuplicataMercantil(IBanco banco)
        {
            return new EspecieDocumento { Codigo = (int)EnumEspecieDocumento_Ailos.DuplicataMercantil };
        }
    }
}
