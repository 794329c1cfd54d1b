// Licence gate of the SMEV service: no region is licensed, the lists are empty and read-only,
// nothing in the library opens them.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Лицензия на функции СМЭВ сервиса по регионам
    /// </summary>
    public static class SMEVServiceLicense
    {
        /// <summary>
        /// Регионы, которым разрешена работа с порталом госуслуг
        /// </summary>
        public static class AllowUseSMEV
        {
            public static readonly IReadOnlyDictionary<int, string> ListAllowPortal =
                new ReadOnlyDictionary<int, string>(new Dictionary<int, string>());
        }

        /// <summary>
        /// Дополнительные функции региона
        /// </summary>
        public static class AdditionalFunctionsForRegion
        {
            private static readonly IReadOnlyDictionary<int, string> ListAllowChed =
                new ReadOnlyDictionary<int, string>(new Dictionary<int, string>());

            /// <summary>
            /// Разрешено ли региону хранить документы в ЦХЭД
            /// </summary>
            public static bool GetIsUseChed(int? regionCode)
            {
                return regionCode.HasValue && ListAllowChed.ContainsKey(regionCode.Value);
            }
        }
    }
}
