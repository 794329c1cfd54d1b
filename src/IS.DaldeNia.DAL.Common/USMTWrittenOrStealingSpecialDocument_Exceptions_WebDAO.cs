/*
 * Lists rows of vwUSMTExcludeDateFromTheRegistry limited to Type 2. It reads the same view as
 * USMTUnavailableDocuments_Exceptions_WebDAO and differs only in that type value.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;


namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// ДАО реестр информационных сообщений УСМТ web-версии (Исключения)
    /// </summary>
    public class USMTWrittenOrStealingSpecialDocument_Exceptions_WebDAO : AbstractViewRegisterDAO<USMTExcludeDateFromTheRegistryView>
    {
        protected override string viewName
        {
            get { return "vwUSMTExcludeDateFromTheRegistry"; }
        }

        /// <summary>
        /// выбираем все записи, где тип == 2 (Угнанные документы/спец.техника)
        /// </summary>
        protected int type
        {
            get { return 2; }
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

        public USMTWrittenOrStealingSpecialDocument_Exceptions_WebDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Adds the type condition after the base condition text; for example, base text X becomes
        /// "X AND Type = 2".
        /// </summary>
        protected override string GetCheckedQueryString(BaseQueryParam param)
        {
            return base.GetCheckedQueryString(param) + string.Format(" AND Type = {0}", type);
        }
    }
}
