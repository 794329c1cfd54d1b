using System;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Кэш запроса реестра
    /// </summary>
    public class RegisterRequestCache : DomainObject
    {
        public DateTime? DateRequest { get; set; }

        /// <summary>
        /// Номер страницы
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Тип реестра
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Строки реестра (XML)
        /// </summary>
        public string Data { get; set; }

        public long? Inspector_Id { get; set; }

        /// <summary>
        /// Параметры фильтра (JSON)
        /// </summary>
        public string Filter { get; set; }
    }
}
