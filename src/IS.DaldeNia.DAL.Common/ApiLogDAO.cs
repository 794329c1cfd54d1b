using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Data access for API request log entries; the count methods back per-login request counting
    /// over sliding time windows.
    /// </summary>
    public class ApiLogDAO : AbstractDAO<ApiLog>
    {
        public ApiLogDAO(UnitOfWorkBase context) : base(context) { }

        /// <summary>
        /// Выборка количества обращений к Api для логина за определённый период
        /// </summary>
        /// <param name="login">Логин пользователя</param>
        /// <param name="from">Дата начала</param>
        /// <param name="to">Дата окончания</param>
        /// <returns></returns>
        public int GetCountPerPeriod(string login, DateTime from, DateTime to)
        {
            // Both bounds are inclusive, so a request stamped exactly at from or to is counted.
            return DbSetView.Where(x => x.Login == login && x.RequestDate >= from && x.RequestDate <= to).Count();
        }

        /// <summary>
        /// Выборка количества обращений к Api для логина за последний час
        /// </summary>
        /// <param name="login">Логин пользователя</param>
        /// <returns></returns>
        public int GetCountPerHour(string login)
        {
            // Uses local time, so the window only matches if RequestDate is stored in local time
            // too. Example: at 12:30 the window is 11:30 to 12:30.
            DateTime to = DateTime.Now;
            DateTime from = to.AddHours(-1);
            return GetCountPerPeriod(login, from, to);
        }

        /// <summary>
        /// Выборка количества обращений к Api для логина за последнюю минуту
        /// </summary>
        /// <param name="login">Логин пользователя</param>
        /// <returns></returns>
        public int GetCountPerMinute(string login)
        {
            DateTime to = DateTime.Now;
            DateTime from = to.AddMinutes(-1);
            return GetCountPerPeriod(login, from, to);
        }

        /// <summary>
        /// Выборка количества обращений к Api для логина за последние сутки
        /// </summary>
        /// <param name="login">Логин пользователя</param>
        /// <returns></returns>
        public int GetCountPerDay(string login)
        {
            DateTime to = DateTime.Now;
            DateTime from = to.AddDays(-1);
            return GetCountPerPeriod(login, from, to);
        }

        /// <summary>
        /// Выборка всей информации из журнала API с пагинацией с фильтрацией по датам (не изменяется при сортировке и фильтрации)
        /// </summary>
        /// <param name="beginDate">Начальная дата (при условии, что она не null)</param>
        /// <param name="endDate">Конечная дата (при условии, что она не null)</param>
        /// <param name="page">Номер страницы</param>
        /// <param name="limit">Количество записей на странице</param>
        /// <param name="sortBy">JSON - результат работы с объектом-сортировщиком</param>
        /// <param name="defaultSortBy">Поле, по которому сортируется по умолчанию</param>
        /// <param name="searchBy">Массив ключей (полей), по которым осуществляется поиск</param>
        /// <param name="searchByType">Тип входящего ключа поиска</param>
        /// <param name="count">Общее число полученных записей после применения фильтров (без пагинации)</param>
        /// <returns></returns>
        public List<ApiLog> GetAllWithPaging(DateTime? beginDate, DateTime? endDate, int page, int limit, string sortBy, string defaultSortBy, IDictionary<string, SearchItem> searchBy, IDictionary<string, string> searchByType, out int count)
        {
            // Each date bound is applied only when given; with both null only the dynamic search
            // filters restrict the result.
            var query = DbSetView;

            if (beginDate.HasValue)
            {
                query = query.Where(x => x.RequestDate >= beginDate);
            }

            if (endDate.HasValue)
            {
                query = query.Where(x => x.RequestDate <= endDate);
            }

            query = query.WhereDynamic(searchBy, searchByType).OrderDynamic(sortBy, defaultSortBy);

            // Counted after filtering but before Skip/Take, so count is the total across all
            // pages, not the size of this page.
            count = query.Count();
            // Sorting is applied before paging so that each page is a stable slice of the same
            // ordered result.
            return query.Skip(GetOffset(page, limit)).Take(limit).ToList();
        }
    }
}
