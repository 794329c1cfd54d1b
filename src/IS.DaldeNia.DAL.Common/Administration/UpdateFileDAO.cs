using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common.Administration
{
    /// <summary>
    /// Класс для обновления базы данных
    /// </summary>
    public class UpdateFileDAO : Platform.DAL.Common.AbstractDAO<UpdateFile>
    {
        public UpdateFileDAO(Platform.DAL.Common.UnitOfWorkBase context)
            : base(context) { }

        /// <summary>
        /// Найти последнюю версию обновления
        /// </summary>
        /// <returns>Версия</returns>
        public string GetLastVersion()
        {
            // Max over a nullable int is null on an empty table, and then the result is an empty
            // string.
            int? max = DbSet.Max(x => x.Version);
            return max.HasValue ? max.FormatDbVersion() : string.Empty;
        }

        /// <summary>
        /// Сохранить обновление
        /// </summary>
        /// <param name="updateFile">Файл обновления</param>
        public void Save(UpdateFile updateFile)
        {
            // Only the first existing row is removed before the new one is created. Get therefore
            // returns the latest file only while the table holds at most one row.
            var lastUpdate = DbSet.FirstOrDefault();
            if (lastUpdate != null)
            {
                Delete(lastUpdate);
            }
            var dbFile = Create();
            dbFile.Version = updateFile.Version;
            dbFile.File = updateFile.File;
            _unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Получить файл последнего обновления
        /// </summary>
        /// <returns>Файл обновления</returns>
        public UpdateFile Get()
        {
            return DbSet.FirstOrDefault();
        }

    }
}
