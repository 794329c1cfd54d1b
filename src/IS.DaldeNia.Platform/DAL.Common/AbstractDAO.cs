namespace IS.DaldeNia.Platform.DAL.Common
{
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

    /// <summary>
    /// Базовый DAO, работающий через единицу работы
    /// </summary>
    public abstract class AbstractDAO
    {
        protected UnitOfWorkBase _unitOfWork;

        protected AbstractDAO(UnitOfWorkBase unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
    }

    /// <summary>
    /// Базовый DAO сущности T
    /// </summary>
    public abstract class AbstractDAO<T> : AbstractDAO where T : class
    {
        /// <summary>
        /// Кэш записей (заполняется наследниками)
        /// </summary>
        protected List<T> _list;

        protected AbstractDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        protected DbSet<T> DbSet
        {
            get { return _unitOfWork.DbSet<T>(); }
        }

        /// <summary>
        /// Источник выборок DAO
        /// </summary>
        protected virtual IQueryable<T> DbSetView
        {
            get { return DbSet; }
        }

        /// <summary>
        /// Создать сущность и добавить её в контекст
        /// </summary>
        public virtual T Create()
        {
            return Add(DbSet.Create());
        }

        public T Add(T entity)
        {
            return DbSet.Add(entity);
        }

        public virtual void Delete(long id)
        {
            Delete(GetById(id));
        }

        public virtual void Delete(T entity)
        {
            DbSet.Remove(entity);
        }

        public virtual void DeleteAndCommit(long id)
        {
            Delete(id);
            _unitOfWork.SaveChanges();
        }

        public virtual T GetById(long id)
        {
            return DbSet.Find(id);
        }

        public virtual List<T> GetAll()
        {
            return DbSetView.ToList();
        }

        /// <summary>
        /// Выборка реестра по параметрам запроса
        /// </summary>
        public List<T> GetAll(BaseQueryParam param)
        {
            return GetAllQueryMain(param).ToList();
        }

        protected virtual IQueryable<T> GetAllQueryMain(BaseQueryParam param)
        {
            return DbSetView;
        }

        /// <summary>
        /// Смещение первой записи страницы (страницы нумеруются с 1)
        /// </summary>
        protected int GetOffset(int page, int limit)
        {
            return (page - 1) * limit;
        }
    }
}
