/*
 * Holds one autocomplete value of a given type, either shared or tied to one inspector, as a
 * DomainObject with id and navigation pairs.
 */
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Значение автозаполнения
    /// </summary>
    public class AutoComplete : DomainObject
    {
        public AutoComplete()
        {
        }

        /// <summary>
        /// Fills the id and the navigation property of each pair. Callers pass matching values,
        /// because nothing here checks that the type and inspector objects agree with the ids.
        /// </summary>
        public AutoComplete(string value, long autoCompleteType_Id, long? inspector_Id, AutoCompleteType type, Inspector inspector)
        {
            ValueData = value;
            AutoCompleteType_Id = autoCompleteType_Id;
            Inspector_Id = inspector_Id;
            AutoCompleteType = type;
            Inspector = inspector;
        }

        /// <summary>
        /// Значение
        /// </summary>
        public string ValueData { get; set; }

        public long AutoCompleteType_Id { get; set; }

        public virtual AutoCompleteType AutoCompleteType { get; set; }

        /// <summary>
        /// Инспектор (null - общее значение)
        /// </summary>
        public long? Inspector_Id { get; set; }

        public virtual Inspector Inspector { get; set; }
    }
}
