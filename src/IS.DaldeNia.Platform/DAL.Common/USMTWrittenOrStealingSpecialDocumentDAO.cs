namespace IS.DaldeNia.Platform.DAL.Common
{
    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Записи УСМТ о списанных или похищенных бланках спецпродукции
    /// </summary>
    public class USMTWrittenOrStealingSpecialDocumentDAO : AbstractDAO<USMTWrittenOrStealingSpecialDocument>
    {
        public USMTWrittenOrStealingSpecialDocumentDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
