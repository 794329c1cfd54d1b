using System.Collections.Generic;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Domain;

namespace IS.DaldeNia.DAL.Common.Log.Interface
{
    /// <summary>
    /// Общий шаблон Interface к сущности <typeparamref name="T"/>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ICommonLogDAO<T> where T : DomainObject
    {
        ///Проверяет действительно ли есть таблицы для DAO
        bool Exists { get; }

        /// <summary>
        /// Получить по идентификатору верию объекта (при наличии)
        /// </summary>
        /// <param name="id">Идентификатор объекта</param>
        List<LogObject<T>> GetById(long id);

        /// <summary>
        /// Получить коллекцию связанных версий объектов по идентификатору объекта родителя (при наличии)
        /// </summary>
        /// <param name="parentType">Тип объекта-родителя</param>
        /// <param name="id">Идентификатор объекта</param>
        List<LogObject<T>> GetCollectionById(System.Type parentType, long id);
    }
}
