namespace IS.DaldeNia.Platform.DAL.Common.DAL.Abstract
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using IS.DaldeNia.Platform.Common;
    using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

    /// <summary>
    /// Базовый DAO реестра над представлением базы данных с фильтром по периоду
    /// </summary>
    public abstract class AbstractViewRegisterDAO<T> where T : class
    {
        protected UnitOfWorkBase _unitOfWork;

        protected AbstractViewRegisterDAO(UnitOfWorkBase unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Представление реестра
        /// </summary>
        protected abstract string viewName { get; }

        /// <summary>
        /// Поле даты, по которому фильтруется период
        /// </summary>
        protected abstract string dateFilterName { get; }

        /// <summary>
        /// Условие отбора по параметрам реестра ({0} - начало, {1} - конец периода)
        /// </summary>
        protected virtual string GetCheckedQueryString(BaseQueryParam param)
        {
            if (!(param is RegisterQueryParam))
            {
                throw new ArgumentException("param не является типом RegisterQueryParam.");
            }

            return string.Format("{0} >= {{0}} AND {0} <= {{1}}", dateFilterName);
        }

        /// <summary>
        /// Записи реестра за период параметров (по умолчанию - с начала работы системы по текущий момент)
        /// </summary>
        public List<T> GetAll(BaseQueryParam param)
        {
            var sql = "SELECT * FROM " + viewName + " WHERE " + GetCheckedQueryString(param) + " ORDER BY " + dateFilterName;
            var period = (RegisterQueryParam)param;
            return _unitOfWork.ExecuteQuery<T>(sql, period.StartDate.StartOfDay() ?? DateHelper.GtnBeginDate, period.EndDate.EndOfDay() ?? DateTime.Now).ToList();
        }
    }
}
