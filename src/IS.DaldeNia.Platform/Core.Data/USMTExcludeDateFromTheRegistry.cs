namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Запись об исключении сведений из реестра (УСМТ)
    /// </summary>
    public class USMTExcludeDateFromTheRegistry : DomainObject
    {
        /// <summary>
        /// Состояние: 2 - обработано, 3 - ошибка
        /// </summary>
        public int Status { get; set; }

        public string ResultText { get; set; }
    }
}
