using System;

namespace IS.DaldeNia.Platform.Common
{
    /// <summary>
    /// Даты системы
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// Начальная дата учёта ГТН: раньше неё данных нет
        /// </summary>
        public static readonly DateTime GtnBeginDate = new DateTime(1900, 1, 1);
    }
}
