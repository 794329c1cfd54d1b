using System;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Фотокопия (файл) объекта ЕПГУ
    /// </summary>
    public class EPGUPhotocopy : DomainObject
    {
        /// <summary>
        /// Объект, к которому относится файл
        /// </summary>
        public long Object_Id { get; set; }

        /// <summary>
        /// Тип объекта
        /// </summary>
        public string ObjectType { get; set; }

        /// <summary>
        /// Порядковый номер
        /// </summary>
        public int? Number { get; set; }

        /// <summary>
        /// Содержимое файла (если не передан в хранилище)
        /// </summary>
        public byte[] Image { get; set; }

        /// <summary>
        /// Путь в файловом хранилище СМЭВ сервиса
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Расширение файла без точки
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Идентификатор файла в ЦХЭД
        /// </summary>
        public string FileId { get; set; }

        public string Name { get; set; }

        public DateTime? DownloadDate { get; set; }

        public long? Inspector_Id { get; set; }

        public virtual Inspector Inspector { get; set; }
    }
}
