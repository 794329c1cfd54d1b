/*
 * Stores and queries integration log entries. Queries accept only a RegisterQueryParam, whose
 * optional dates are widened to whole days. AddLog writes one entry in its own unit of work,
 * opened from the connection parameters and saved at once, apart from any caller's context.
 */
using System;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Common;

namespace IS.DaldeNia.DAL.Common
{
	public class IntegrationLogDAO : AbstractDAO<IntegrationLog>
	{
		public IntegrationLogDAO(UnitOfWorkBase context) : base(context)
		{
		}

		protected string errorMassage
		{
			get { return "Ошибка получения данных справочника объяснений."; }
		}

		private IQueryable<IntegrationLog> GetQueryRegister(DateTime? startDate, DateTime? endDate)
		{
			// Both bounds are inclusive. A missing start falls back to DateHelper.GtnBeginDate,
			// and a missing end falls back to the current time.
			var _startDate = startDate.StartOfDay() ?? DateHelper.GtnBeginDate;
			var _endDate = endDate.EndOfDay() ?? DateTime.Now;
			return DbSetView.Where(x => x.LogDate <= _endDate && x.LogDate >= _startDate);
		}

		protected override IQueryable<IntegrationLog> GetAllQueryMain(BaseQueryParam param)
		{
			try
			{
				if (param is RegisterQueryParam)
				{
					var p = param as RegisterQueryParam;
					return GetQueryRegister(p.StartDate, p.EndDate);
				}
				// Any other parameter type, including null, ends up here. The catch below rethrows
				// it wrapped with errorMassage.
				throw new Exception(
					"param не является типом RegisterQueryParam");
			}
			catch (Exception e)
			{
				throw new Exception(errorMassage, e);
			}
		}

		public static void AddLog(SqlConnectionParameters connectionParams, string logType, string serviceType, string message)
		{
			try {
				using (var context = new UnitOfWork(connectionParams, false))
				{
					var dao = new IntegrationLogDAO(context);

					var log = dao.Create();

					log.LogType = logType;
					log.ServiceType = serviceType;
					log.LogDate = DateTime.Now;
					log.Message = message;
					
					context.SaveChangesWithoutCheck();
				}
			}
			catch (Exception err)
			{
				// Any failure, the save included, surfaces as an ApplicationException that carries
				// the original as its inner exception.
				throw new ApplicationException("Ошибка при добавлении интеграционного лога.", err);
			}
		}

	}
}
