using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Тип пользовательской настройки
    /// </summary>
    public class UserOptionType : DomainObject
    {
        /// <summary>
        /// Наименование (ключ) настройки
        /// </summary>
        public string OptionTypeName { get; set; }

        /// <summary>
        /// Тип данных значения: bool, int, string, datetime
        /// </summary>
        public string DataType { get; set; }
    }
}
