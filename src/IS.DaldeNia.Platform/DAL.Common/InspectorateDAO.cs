/*
 * Looks up inspectorates by their numeric code through the shared unit of work.
 */
namespace IS.DaldeNia.Platform.DAL.Common
{
    using System.Linq;

    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Инспекции
    /// </summary>
    public class InspectorateDAO : AbstractDAO<Inspectorate>
    {
        public InspectorateDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Returns null when no inspectorate has this code. If several share it, no order is given,
        /// so which one comes back is not defined.
        /// </summary>
        public Inspectorate GetByCode(int code)
        {
            return DbSetView.FirstOrDefault(x => x.Code == code);
        }

        /// <summary>
        /// Инспекция с кодом 0 (центральная база)
        /// </summary>
        public Inspectorate GetZeroInspectorate()
        {
            // Can return null, just like GetByCode.
            return GetByCode(0);
        }
    }
}
