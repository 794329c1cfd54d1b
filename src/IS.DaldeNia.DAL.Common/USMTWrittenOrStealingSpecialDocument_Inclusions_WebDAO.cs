/*
 * Lists rows of vwUSMTWrittenOrStealingSpecialDocument through the inherited register logic,
 * filtering dates on CreateDate and adding no Type condition.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;


namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// ДАО реестр информационных сообщений УСМТ web-версии (Включения)
    /// </summary>
    public class USMTWrittenOrStealingSpecialDocument_Inclusions_WebDAO : AbstractViewRegisterDAO<USMTWrittenOrStealingSpecialDocumentView>
    {
        /// <summary>
        /// These two overrides are all that set this DAO apart; all query building comes from
        /// AbstractViewRegisterDAO.
        /// </summary>
        protected override string viewName
        {
            get { return "vwUSMTWrittenOrStealingSpecialDocument"; }
        }

        protected override string dateFilterName
        {
            get
            {
                return "CreateDate";
            }
        }

        public USMTWrittenOrStealingSpecialDocument_Inclusions_WebDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
