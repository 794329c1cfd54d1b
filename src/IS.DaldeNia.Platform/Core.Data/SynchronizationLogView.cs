using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Строка представления vwSynchronizationLog
    /// </summary>
    public class SynchronizationLogView : DomainObject
    {
        public DateTime RecordDate { get; set; }
    }
}
