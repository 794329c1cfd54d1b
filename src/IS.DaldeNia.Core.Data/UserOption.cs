/*
 * Holds one setting value as a string for one inspector. The setting type is given by an id and
 * navigation pair, and Inspector_Id is not nullable, so each option belongs to an inspector.
 */
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Пользовательская настройка
    /// </summary>
    public class UserOption : DomainObject
    {
        public long Inspector_Id { get; set; }

        public long UserOptionType_Id { get; set; }

        public virtual UserOptionType UserOptionType { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        public string ValueData { get; set; }
    }
}
