namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Запись реестра списанных или похищенных бланков специальной продукции (УСМТ)
    /// </summary>
    public class USMTWrittenOrStealingSpecialDocument : DomainObject
    {
        /// <summary>
        /// Состояние: 2 - обработано, 3 - ошибка
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Text of the processing result that goes with Status above.
        /// </summary>
        public string ResultText { get; set; }
    }
}
