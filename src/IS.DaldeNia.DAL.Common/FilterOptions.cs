namespace IS.DaldeNia.DAL.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// The whole object is written to RegisterRequestCache.Filter as JSON and read back from it.
    /// Renaming or retyping a property breaks the reading of rows that are already stored.
    /// </summary>
    public class FilterOptions
    {
        /// <summary>
        /// Сортировка
        /// </summary>
        public string sort { get; set; }

        /// <summary>
        /// Поисковое слово
        /// </summary>
        public string search { get; set; }

        /// <summary>
        /// Тип поиска
        /// </summary>
        public string searchType { get; set; }

        /// <summary>
        /// Комманда вывода данных.
        /// </summary>
        public string tableState { get; set; }

        /// <summary>
        /// название юрлица, ФИО физлица. null - если не задано
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Критерий фильтрации по активности/не активности.
        /// </summary>
        public bool? onlyActive { get; set; }

        /// <summary>
        /// Критерий фильтрации по признаку "является застосованным" юридическим лицом.
        /// </summary>
        public int? personsGroup { get; set; }

        /// <summary>
        /// Фильтр по виду деятельности отчета
        /// </summary>
        public long? activityType { get; set; }

        /// <summary>
        /// ИНН субъекта. null - если не задано
        /// </summary>
        public string inn { get; set; }

        /// <summary>
        /// ОГРН субъекта. null - если не задано
        /// </summary>
        public string ogrn { get; set; }

        /// <summary>
        /// Признак можно-ли редактировать физлицо
        /// </summary>
        public bool? isPhysicalEdit { get; set; }

        /// <summary>
        /// Вид запроса
        /// </summary>
        public int? queryType { get; set; }

        public int? count { get; set; }
        /// <summary>
        /// Declared as object, so after a JSON round trip it holds whatever shape the serializer
        /// produces, not the type that was stored.
        /// </summary>
        public object totalCounts { get; set; }
        /// <summary>
        /// Количество записей выводимых на странице
        /// </summary>
        public int? limit { get; set; }
        /// <summary>
        /// Инспекторат
        /// </summary>
        public long? inspectorateId { get; set; }

        /// <summary>
        /// Null when no rows are selected.
        /// </summary>
        public List<long> listSelectedIds { get; set; }
    }
}
