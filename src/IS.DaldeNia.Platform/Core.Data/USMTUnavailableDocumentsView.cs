using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Строка реестра УСМТ vwUSMTUnavailableDocuments
    /// </summary>
    public class USMTUnavailableDocumentsView : DomainObject
    {
        /// <summary>
        /// Дата создания записи
        /// </summary>
        public DateTime CreateDate { get; set; }
    }
}
