using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Строка реестра УСМТ vwUSMTWrittenOrStealingSpecialDocument
    /// </summary>
    public class USMTWrittenOrStealingSpecialDocumentView : DomainObject
    {
        /// <summary>
        /// Дата создания записи
        /// </summary>
        public DateTime CreateDate { get; set; }
    }
}
