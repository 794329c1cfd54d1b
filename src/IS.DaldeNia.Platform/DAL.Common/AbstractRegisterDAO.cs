namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Базовый DAO реестра, читающего представление базы данных
    /// </summary>
    public abstract class AbstractRegisterDAO<T> : AbstractDAO<T> where T : class
    {
        protected AbstractRegisterDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Представление, из которого читается реестр
        /// </summary>
        protected abstract string viewName { get; }

        /// <summary>
        /// Наименование реестра
        /// </summary>
        protected abstract string registerName { get; }

        /// <summary>
        /// Поле даты, по которому реестр упорядочивается и фильтруется по периоду ("" - без них)
        /// </summary>
        protected abstract string orderBy { get; }

        /// <summary>
        /// Записи реестра инспекции (null - всех) за период
        /// </summary>
        public virtual List<T> Get(Inspectorate inspectorate, DateTime? startDate, DateTime? endDate)
        {
            var args = new List<object>();
            var conditions = new List<string>();
            if (inspectorate != null)
            {
                conditions.Add("Inspectorate_Id = {" + args.Count + "}");
                args.Add(inspectorate.Id);
            }

            if (!string.IsNullOrEmpty(orderBy) && startDate.HasValue)
            {
                conditions.Add(orderBy + " >= {" + args.Count + "}");
                args.Add(startDate.Value);
            }

            if (!string.IsNullOrEmpty(orderBy) && endDate.HasValue)
            {
                conditions.Add(orderBy + " <= {" + args.Count + "}");
                args.Add(endDate.Value);
            }

            var sql = "SELECT * FROM " + viewName
                + (conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : string.Empty)
                + (string.IsNullOrEmpty(orderBy) ? string.Empty : " ORDER BY " + orderBy);
            return _unitOfWork.ExecuteQuery<T>(sql, args.ToArray()).ToList();
        }
    }
}
