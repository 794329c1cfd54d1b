/*
 * Records one synchronization log entry: when it was written, its text, its type and, optionally,
 * the inspectorate it concerns.
 */
using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Запись журнала синхронизации
    /// </summary>
    public class SynchronizationLog : DomainObject
    {
        public DateTime RecordDate { get; set; }

        public string RecordText { get; set; }

        public long SynchronizationLogType_Id { get; set; }

        public virtual SynchronizationLogType SynchronizationLogType { get; set; }

        /// <summary>
        /// Nullable, so an entry can exist without an inspectorate.
        /// </summary>
        public long? Inspectorate_Id { get; set; }

        public virtual Inspectorate Inspectorate { get; set; }
    }
}
