using System;

namespace IS.DaldeNia.Platform.Core.Data.Domain
{
    /// <summary>
    /// Версия объекта из таблицы журнала изменений
    /// </summary>
    /// <typeparam name="T">Тип объекта</typeparam>
    public class LogObject<T>
    {
        /// <summary>
        /// Идентификатор объекта
        /// </summary>
        public long ObjectId { get; set; }

        /// <summary>
        /// Время изменения
        /// </summary>
        public DateTime ModTime { get; set; }

        /// <summary>
        /// Инспектор, внёсший изменение
        /// </summary>
        public long ModInspector_Id { get; set; }

        public Inspector Inspector { get; set; }

        /// <summary>
        /// Состояние объекта после изменения
        /// </summary>
        public T State { get; set; }
    }
}
