using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.NSI
{
    /// <summary>
    /// Параметры запроса значений автозаполнения
    /// </summary>
    public class AutoCompleteQueryParam : BaseQueryParam
    {
        /// <summary>
        /// Тип значений
        /// </summary>
        public long Type_Id { get; set; }

        /// <summary>
        /// Инспектор (null - все)
        /// </summary>
        public long? Inspector_Id { get; set; }
    }
}
