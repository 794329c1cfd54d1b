namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Запись реестра недействительных документов (УСМТ)
    /// </summary>
    public class USMTUnavailableDocuments : DomainObject
    {
        /// <summary>
        /// Состояние: 2 - обработано, 3 - ошибка
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Text of the processing result that goes with Status.
        /// </summary>
        public string ResultText { get; set; }
    }
}
