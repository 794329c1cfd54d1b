using System;

namespace IS.DaldeNia.Platform.Common
{
    /// <summary>
    /// Границы дня
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Начало дня (00:00:00)
        /// </summary>
        public static DateTime? StartOfDay(this DateTime? date)
        {
            return date.HasValue ? date.Value.Date : (DateTime?)null;
        }

        /// <summary>
        /// Конец дня: последний момент дня, представимый в SQL datetime (23:59:59.997)
        /// </summary>
        public static DateTime? EndOfDay(this DateTime? date)
        {
            return date.HasValue ? date.Value.Date.AddDays(1).AddMilliseconds(-3) : (DateTime?)null;
        }
    }
}
