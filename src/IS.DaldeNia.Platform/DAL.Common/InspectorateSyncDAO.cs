/*
 * Keeps one last-sync timestamp row for the session's inspectorate, updating it or creating it on
 * first use.
 */
namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;
    using System.Linq;

    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Сведения о синхронизации инспекций
    /// </summary>
    public class InspectorateSyncDAO : AbstractDAO<InspectorateSync>
    {
        public InspectorateSyncDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Запомнить время последней синхронизации текущей инспекции
        /// </summary>
        public void UpdateDateSync(DateTime date)
        {
            // The inspectorate is taken from Current, so the row touched always belongs to the
            // session set up by the host.
            var inspectorate_Id = Current.Inspectorate_Id;
            // Queries DbSet, not DbSetView, so a subclass that narrows the view cannot hide an
            // existing row and cause a duplicate insert.
            var sync = DbSet.FirstOrDefault(x => x.Inspectorate_Id == inspectorate_Id);
            if (sync == null)
            {
                // Create adds the new entity to the context, so the SaveChanges below inserts it.
                sync = Create();
                sync.Inspectorate_Id = inspectorate_Id;
            }
            sync.DateSync = date;
            // Saves at once, which also commits any other changes pending in the same unit of
            // work.
            _unitOfWork.SaveChanges();
        }
    }
}
