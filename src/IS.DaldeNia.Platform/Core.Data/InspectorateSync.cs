using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Сведения о синхронизации инспекции
    /// </summary>
    public class InspectorateSync : DomainObject
    {
        public long Inspectorate_Id { get; set; }

        /// <summary>
        /// Время последней синхронизации
        /// </summary>
        public DateTime? DateSync { get; set; }
    }
}
