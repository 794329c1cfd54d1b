/*
 * Narrows the view-register DAO to the vwUSMTExcludeDateFromTheRegistry view, naming CreateDate as
 * the date filter column and appending a Type condition to the checked query.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.DAL.Common
{
	/// <summary>
	/// Исключения из реестра ГИР об ограничениях, накладываемых на регистрацию ТС
	/// </summary>
	public class USMTCarRestrictionAboutRegistration_Exceptions_WebDAO : AbstractViewRegisterDAO<USMTExcludeDateFromTheRegistryView>
	{
		protected override string viewName
		{ 
			get { return "vwUSMTExcludeDateFromTheRegistry"; }
		}

		protected int type
		{
			get { return 1; }
		}

		protected override string dateFilterName
		{
			get { return "CreateDate"; }
		}

		public USMTCarRestrictionAboutRegistration_Exceptions_WebDAO(UnitOfWorkBase context)
			: base(context)
		{
		}

		/// <summary>
		/// type is not an override, so this is the only place it reaches the query; with type 1 the
		/// base string gains " AND Type = 1".
		/// </summary>
		protected override string GetCheckedQueryString(BaseQueryParam param)
		{
			return base.GetCheckedQueryString(param) + string.Format(" AND Type = {0}", type);
		}
	}
}
