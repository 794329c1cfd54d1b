/*
 * Wraps PlatformUSMTInformationMessageDAO, handing the context straight to its base.
 */
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{ 
	public class USMTInformationMessageDAO : PlatformUSMTInformationMessageDAO
	{
		public USMTInformationMessageDAO(UnitOfWorkBase context)
			: base(context)
		{
		}
	}
}
