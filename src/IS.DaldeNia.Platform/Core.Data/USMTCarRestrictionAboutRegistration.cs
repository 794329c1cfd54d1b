namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Запись реестра ГИР об ограничениях, накладываемых на регистрацию техники (УСМТ)
    /// </summary>
    public class USMTCarRestrictionAboutRegistration : DomainObject
    {
        /// <summary>
        /// Состояние: 2 - обработано, 3 - ошибка
        /// </summary>
        public int Status { get; set; }

        public string ResultText { get; set; }
    }
}
