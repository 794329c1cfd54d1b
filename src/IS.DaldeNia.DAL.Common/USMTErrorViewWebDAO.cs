/*
 * Pages rows of vwOperation for one person number. It first counts every matching row with the
 * same filter, returned through count, then fetches one page built by the inherited
 * GetPagingWithIndex from start, limit and sort.
 */
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;


namespace IS.DaldeNia.DAL.Common
{

    public class USMTErrorViewWebDAO : AbstractUSMTErrorViewWebDAO
    {
        public USMTErrorViewWebDAO(UnitOfWorkBase context)
            : base(context)
        { 
        }

        public List<OperationView> GetWithPaging(long personNumber, int start, int limit, string sort, string search, out int count)
        {
            string sqlQuery = "SELECT * FROM vwOperation WHERE PersonNumber = {0}";
            // The search text is appended unchanged after the PersonNumber condition, so it has to
            // begin with its own connector such as AND.
            if (!string.IsNullOrWhiteSpace(search))
                sqlQuery += search;
            count = _unitOfWork.ExecuteQuery<int>("SELECT COUNT(*) FROM (" + sqlQuery + ") t", personNumber).First();
            return _unitOfWork.ExecuteQuery<OperationView>(GetPagingWithIndex(sqlQuery, start, limit, sort), personNumber).ToList();
        }
    }
}
