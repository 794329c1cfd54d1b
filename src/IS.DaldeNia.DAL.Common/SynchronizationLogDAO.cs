/*
 * Reads synchronization log records with their log type attached and removes old ones through a
 * stored procedure. The date filters differ at the edges: GetFromDate and GetBetweenDates exclude
 * the boundary dates, while GetCountFromDate includes its start date.
 */
using System;
using System.Collections.Generic;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using System.Linq;
using System.Data.Entity;
using IS.DaldeNia.Platform.Core.Data.Deserialize;

namespace IS.DaldeNia.DAL.Common
{
    public class SynchronizationLogDAO : AbstractDAO<SynchronizationLog>
    {
        public SynchronizationLogDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        protected override IQueryable<SynchronizationLog> DbSetView
        {
            get
            {
                // Every query here starts from this view, so returned records carry their
                // SynchronizationLogType.
                return DbSet.Include(x => x.SynchronizationLogType);
            }
        }

        public List<SynchronizationLog> GetFromDate(DateTime dt)
        {
            return DbSetView.Where(x=>x.RecordDate > dt).OrderBy(x => x.RecordDate).ToList();
        }

        public List<SynchronizationLog> GetBetweenDates(DateTime startDateTime, DateTime endDateTime)
        {
            return DbSetView.Where(x => x.RecordDate > startDateTime && x.RecordDate < endDateTime).OrderBy(x => x.RecordDate).ToList();
        }

        /// <summary>
        /// A null inspectorate counts records from every inspectorate; otherwise only that
        /// inspectorate's records are counted.
        /// </summary>
        public int GetCountFromDate(DateTime dt, Inspectorate inspectorate)
        {
            if (inspectorate != null)
            {
                return DbSetView.Count(x => x.Inspectorate_Id == inspectorate.Id && x.RecordDate >= dt);
            }
            else
            {
                return DbSetView.Count(x => x.RecordDate >= dt);
            }
        }

        public void CleanToDate(DateTime dt, Inspectorate inspectorate)
        {
            // A null inspectorate leaves this id null, which is passed as the procedure's
            // @InspectorateId argument.
            var inspectorateId = (long?)null;
            if (inspectorate != null)
            {
                inspectorateId = inspectorate.Id;
            }
            _unitOfWork.ExecuteCommand("EXEC spCleanSynchronizationLogSet @Date = {0}, @InspectorateId = {1}", dt, inspectorateId);
        }
    }
}
