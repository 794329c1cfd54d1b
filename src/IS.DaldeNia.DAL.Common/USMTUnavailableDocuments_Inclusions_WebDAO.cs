/*
 * Lists rows of vwUSMTUnavailableDocuments through the inherited register logic, with CreateDate
 * as the date-filter column and no extra Type condition.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;


namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// ДАО реестр информационных сообщений УСМТ web-версии (Включения)
    /// </summary>
    public class USMTUnavailableDocuments_Inclusions_WebDAO : AbstractViewRegisterDAO<USMTUnavailableDocumentsView>
    {
        /// <summary>
        /// Only the view name and the date column are overridden; all query building comes from
        /// AbstractViewRegisterDAO.
        /// </summary>
        protected override string viewName
        {
            get { return "vwUSMTUnavailableDocuments"; }
        }

        protected override string dateFilterName
        {
            get
            {
                return "CreateDate";
            }
        }

        public USMTUnavailableDocuments_Inclusions_WebDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
