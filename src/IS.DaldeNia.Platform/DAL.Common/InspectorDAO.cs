/*
 * Reads inspectors through the shared unit of work.
 */
namespace IS.DaldeNia.Platform.DAL.Common
{
    using System.Collections.Generic;
    using System.Linq;

    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Инспекторы
    /// </summary>
    public class InspectorDAO : AbstractDAO<Inspector>
    {
        public InspectorDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Filters through the Inspectorate navigation rather than the Inspectorate_Id column. The
        /// list is built at once, so the result is empty rather than null when nothing matches.
        /// </summary>
        public IEnumerable<Inspector> GetByInspectorateId(long inspectorateId)
        {
            return DbSetView.Where(x => x.Inspectorate.Id == inspectorateId).ToList();
        }
    }
}
