namespace IS.DaldeNia.Platform.DAL.Common
{
    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Записи, которые можно отправить на удаление в УСМТ
    /// </summary>
    public class PlatformUSMTDeletedRecordsViewDAO : AbstractDAO<USMTDeletedRecordsView>
    {
        public PlatformUSMTDeletedRecordsViewDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
