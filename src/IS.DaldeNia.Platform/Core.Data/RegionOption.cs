namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Настройка региона
    /// </summary>
    public class RegionOption : DomainObject
    {
        /// <summary>
        /// Тип настройки
        /// </summary>
        public long RegionOptionType_Id { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        public string ValueData { get; set; }
    }
}
