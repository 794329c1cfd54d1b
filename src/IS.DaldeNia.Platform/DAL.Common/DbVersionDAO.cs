namespace IS.DaldeNia.Platform.DAL.Common
{
    using System.Linq;

    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Версия базы данных
    /// </summary>
    public class DbVersionDAO : AbstractDAO<DbVersion>
    {
        public DbVersionDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Текущая (последняя) версия базы данных
        /// </summary>
        public DbVersion Get()
        {
            return DbSetView.OrderByDescending(x => x.Version).FirstOrDefault();
        }
    }
}
