namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Запись, которую можно отправить на удаление в УСМТ
    /// </summary>
    public class USMTDeletedRecordsView
    {
        public string NumDocRegional { get; set; }

        public string NumDocAdditional { get; set; }

        /// <summary>
        /// Таблица записи
        /// </summary>
        public string TableName { get; set; }
    }
}
