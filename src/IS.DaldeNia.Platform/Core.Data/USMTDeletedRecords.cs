using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Запись, отправляемая на удаление в УСМТ
    /// </summary>
    public class USMTDeletedRecords : DomainObject
    {
        public string NumDocRegional { get; set; }

        public string NumDocAdditional { get; set; }

        public int RegionCode { get; set; }

        public DateTime CreateDate { get; set; }

        public string DeletionCause { get; set; }

        public string TableName { get; set; }

        /// <summary>
        /// Состояние: 1 - не поставлена в очередь отправки, 0 - ожидает отправки, 2 - удалено, 3 - ошибка
        /// </summary>
        public int Status { get; set; }
    }
}
