/*
 * Serves synchronization log rows from the vwSynchronizationLog view as a register ordered by
 * RecordDate. It adds raw SQL date queries, and it routes deletes to the table's own DAO.
 */
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IS.DaldeNia.DAL.Common
{
    public class SynchronizationLogViewDAO : AbstractRegisterDAO<SynchronizationLogView>
    {
        public SynchronizationLogViewDAO(UnitOfWorkBase context) : base(context) { }

        protected override string registerName
        {
            get { return String.Empty; }
        }

        protected override string viewName
        {
            get { return "vwSynchronizationLog"; }
        }

        protected override string orderBy
        {
            get { return "RecordDate"; }
        }

        public override void DeleteAndCommit(long id)
        {
            // Deletion goes through SynchronizationLogDAO on the same unit of work, using the same
            // id as the view row.
            new SynchronizationLogDAO(_unitOfWork).DeleteAndCommit(id);
        }

        public List<SynchronizationLogView> GetFromDate(DateTime dt)
        {
            // Format gets no arguments here, so it only turns the doubled braces into single ones,
            // giving "SELECT * FROM vwSynchronizationLog WHERE RecordDate>{0} ORDER BY
            // RecordDate", and ExecuteQuery then fills {0} with dt.
            string query = String.Format("SELECT * FROM " + viewName + " WHERE RecordDate>{{0}} ORDER BY " + orderBy + "");
            return _unitOfWork.ExecuteQuery<SynchronizationLogView>(query, dt).ToList();
        }

        public List<SynchronizationLogView> GetBetweenDates(DateTime startDateTime, DateTime endDateTime)
        {
            string query = String.Format("SELECT * FROM " + viewName + " WHERE RecordDate>{{0}} AND RecordDate<{{1}} ORDER BY " + orderBy + "");
            return _unitOfWork.ExecuteQuery<SynchronizationLogView>(query, startDateTime, endDateTime).ToList();
        }
    }
}
