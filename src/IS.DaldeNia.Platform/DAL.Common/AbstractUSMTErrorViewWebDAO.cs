namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Базовый DAO web-реестров ошибок УСМТ с постраничной выборкой
    /// </summary>
    public abstract class AbstractUSMTErrorViewWebDAO
    {
        protected UnitOfWorkBase _unitOfWork;

        protected AbstractUSMTErrorViewWebDAO(UnitOfWorkBase unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Запрос страницы: строки sql, пронумерованные по сортировке sort ("Поле:true" - по убыванию), с start по start + limit
        /// </summary>
        protected string GetPagingWithIndex(string sql, int start, int limit, string sort)
        {
            var order = DynamicQueryExtensions.ParseSort(sort, "Id:false");
            return string.Format(
                "SELECT * FROM (SELECT t.*, ROW_NUMBER() OVER (ORDER BY t.[{0}]{1}) AS RowIndex FROM ({2}) t) p WHERE p.RowIndex > {3} AND p.RowIndex <= {4} ORDER BY p.RowIndex",
                order.Key, order.Value ? " DESC" : string.Empty, sql, start, start + limit);
        }
    }
}
