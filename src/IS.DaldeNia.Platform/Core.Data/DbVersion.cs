/*
 * Holds one database version row with optional region and inspectorate codes. DbVersionDAO treats
 * the row with the highest Version as current.
 */
namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Версия базы данных
    /// </summary>
    public class DbVersion : DomainObject
    {
        public int? Version { get; set; }

        public int? RegionCode { get; set; }

        public int? InspectorateCode { get; set; }
    }
}
