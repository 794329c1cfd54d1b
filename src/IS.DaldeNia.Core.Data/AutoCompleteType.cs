/*
 * Names a kind of autocomplete value by code and title, which AutoComplete rows point to.
 */
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Тип значений автозаполнения
    /// </summary>
    public class AutoCompleteType : DomainObject
    {
        public string Code { get; set; }

        public string Title { get; set; }
    }
}
