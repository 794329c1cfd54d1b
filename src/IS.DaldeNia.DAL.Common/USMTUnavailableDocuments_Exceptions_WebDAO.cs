/*
 * Lists rows of vwUSMTExcludeDateFromTheRegistry limited to Type 3, with dates filtered on
 * CreateDate through the inherited register logic.
 */
using System;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;


namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// ДАО реестр информационных сообщений УСМТ web-версии (Исключения)
    /// </summary>
    public class USMTUnavailableDocuments_Exceptions_WebDAO : AbstractViewRegisterDAO<USMTExcludeDateFromTheRegistryView>
    {
        protected override string viewName
        {
            get { return "vwUSMTExcludeDateFromTheRegistry"; }
        }

        /// <summary>
        /// выбираем все записи, где тип == 3 (Недоступные документы)
        /// </summary>
        protected int type
        {
            get { return 3; }
        }

        /// <summary>
        /// Names the column that the inherited date filter is applied to.
        /// </summary>
        protected override string dateFilterName
        {
            get
            {
                return "CreateDate";
            }
        }

        public USMTUnavailableDocuments_Exceptions_WebDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Appends the type condition to whatever condition text the base builds; for example, base
        /// text X becomes "X AND Type = 3".
        /// </summary>
        protected override string GetCheckedQueryString(BaseQueryParam param)
        {
            return base.GetCheckedQueryString(param) + string.Format(" AND Type = {0}", type);
        }
    }
}
