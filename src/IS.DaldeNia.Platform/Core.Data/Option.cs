/*
 * Stores one setting value of a given option type. PlatformOptionDAO returns an unsaved Option
 * with a default value when no stored row matches.
 */
namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Настройка инспекции
    /// </summary>
    public class Option : DomainObject
    {
        public long OptionType_Id { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        public string ValueData { get; set; }

        public virtual OptionType OptionType { get; set; }

        /// <summary>
        /// Nullable, so a stored option need not belong to an inspectorate.
        /// </summary>
        public long? Inspectorate_Id { get; set; }

        public virtual Inspectorate Inspectorate { get; set; }
    }
}
