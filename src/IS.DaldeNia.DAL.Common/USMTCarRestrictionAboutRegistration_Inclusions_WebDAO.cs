/*
 * Points the view-register DAO at vwUSMTCarRestrictionAboutRegistration with CreateDate as the
 * date filter column; unlike the exclusions DAO, it leaves GetCheckedQueryString to the base, so
 * no Type condition is added.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.DAL.Common
{
	/// <summary>
	/// Реестра ГИР об ограничениях, накладываемых на регистрацию ТС
	/// </summary>
	public class USMTCarRestrictionAboutRegistration_Inclusions_WebDAO : AbstractViewRegisterDAO<USMTCarRestrictionAboutRegistrationView>
	{
		protected override string viewName
		{ 
			get { return "vwUSMTCarRestrictionAboutRegistration"; }
		}

		protected override string dateFilterName
		{
			get { return "CreateDate"; }
		}

		public USMTCarRestrictionAboutRegistration_Inclusions_WebDAO(UnitOfWorkBase unitOfWork)
			: base(unitOfWork)
		{
		}
	}
}
