/*
 * Data access for scheduled reports: a read side over the vwScheduleReportView database view, plus
 * plain DAOs for the report and report-type tables. The view DAO reads rows with raw SQL through
 * the unit of work. It sends deletions to a ScheduledReportDAO built on that same unit of work, so
 * its own SaveChanges commits them.
 */
namespace IS.DaldeNia.DAL.Common
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using IS.DaldeNia.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;

    #endregion

    public class ScheduledReportViewDAO : AbstractRegisterDAO<ScheduledReportView>
    {
        #region Constructors and Destructors

        public ScheduledReportViewDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        #endregion

        #region Properties

        protected override string viewName
        {
            get
            {
                return "vwScheduleReportView";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Any failure while deleting or saving is rethrown as ApplicationException with a
        /// user-facing message, and the original exception is kept as the inner exception.
        /// </summary>
        public override void DeleteAndCommit(long id)
        {
            try
            {
                Delete(id);
                _unitOfWork.SaveChanges();
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Невозможно удалить запись. Вероятно, запись используется другими таблицами.", ex);
            }
        }

        public override void Delete(long id)
        {
            // The id is deleted through the table DAO; because it shares _unitOfWork, the
            // SaveChanges in DeleteAndCommit includes this deletion.
            new ScheduledReportDAO(_unitOfWork).Delete(id);
        }

        #endregion

        #region Overrides of AbstractRegisterDAO
        protected override string registerName
        {
            get { return "Реестр отчетов"; }
        }

        /// <summary>
        /// An empty string, so no ordering column is supplied to the base class.
        /// </summary>
        protected override string orderBy
        {
            get { return ""; }
        }
        public override List<ScheduledReportView> GetAll()
        {
            return _unitOfWork.ExecuteQuery<ScheduledReportView>("SELECT * FROM " + viewName).ToList();
        }

        public override List<ScheduledReportView> Get(Platform.Core.Data.Inspectorate inspectorate, DateTime? startDate, DateTime? endDate)
        {
            return _unitOfWork.ExecuteQuery<ScheduledReportView>("SELECT * FROM " + viewName)
                .ToList();
        }

        public override ScheduledReportView Create()
        {
            return null;
        }

        public override ScheduledReportView GetById(long id)
        {
            // Single throws unless exactly one row has this id.
            return _unitOfWork.ExecuteQuery<ScheduledReportView>("SELECT * FROM " + viewName + " WHERE Id={0}", id)
                .Single();
        }

        #endregion
    }

    public class ScheduledReportTypeDAO : AbstractDAO<ScheduledReportType>
    {
        #region Constructors and Destructors

        public ScheduledReportTypeDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        #endregion
    }

    public class ScheduledReportDAO : AbstractDAO<ScheduledReport>
    {
        #region Constructors and Destructors

        public ScheduledReportDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        #endregion
    }


}
