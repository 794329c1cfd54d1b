namespace IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery
{
    /// <summary>
    /// Критерий поиска по полю
    /// </summary>
    public class SearchItem
    {
        /// <summary>
        /// Искомое значение
        /// </summary>
        public string Value { get; set; }
    }
}
