namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;

    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Записи, отправляемые на удаление в УСМТ
    /// </summary>
    public class USMTDeletedRecordsDAO : AbstractDAO<USMTDeletedRecords>
    {
        /// <summary>
        /// Состояние записи, ещё не поставленной в очередь отправки
        /// </summary>
        private const int StatusNotQueued = 1;

        public USMTDeletedRecordsDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Добавить и сохранить запись на удаление (состояние "не поставлена в очередь")
        /// </summary>
        public USMTDeletedRecords AddRecord(string numDocRegional, string numDocAdditional, int regionCode, DateTime date, string deletionCause, string tableName)
        {
            var record = Create();
            record.NumDocRegional = numDocRegional;
            record.NumDocAdditional = numDocAdditional;
            record.RegionCode = regionCode;
            record.CreateDate = date;
            record.DeletionCause = deletionCause;
            record.TableName = tableName;
            record.Status = StatusNotQueued;
            _unitOfWork.SaveChanges();
            return record;
        }
    }
}
