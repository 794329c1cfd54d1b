using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Строка реестра УСМТ vwUSMTExcludeDateFromTheRegistry
    /// </summary>
    public class USMTExcludeDateFromTheRegistryView : DomainObject
    {
        /// <summary>
        /// Дата создания записи
        /// </summary>
        public DateTime CreateDate { get; set; }
    }
}
