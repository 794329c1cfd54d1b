using System.Globalization;

namespace IS.DaldeNia.Platform.Common
{
    /// <summary>
    /// Представление номера версии базы данных: 2021 - "2.0.21"
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// Версия в виде "старшая.младшая.сборка" (первая цифра, вторая цифра, остальные цифры)
        /// </summary>
        public static string FormatDbVersion(this int? version)
        {
            return version.HasValue ? version.Value.ToString(CultureInfo.InvariantCulture).FormatDbVersionString() : string.Empty;
        }

        /// <summary>
        /// Версия, записанная цифрами с точками или без них, в виде "старшая.младшая.сборка"
        /// </summary>
        public static string FormatDbVersionString(this string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                return string.Empty;
            }
            var digits = version.Replace(".", "");
            int number;
            if (digits.Length < 3 || !int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out number))
            {
                return version;
            }
            return digits.Substring(0, 1) + "." + digits.Substring(1, 1) + "." + digits.Substring(2);
        }
    }
}
