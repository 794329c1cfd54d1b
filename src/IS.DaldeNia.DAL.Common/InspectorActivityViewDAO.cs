/*
 * Reads InspectorActivityView rows with raw SQL against the vwInspectorActivity view, bypassing
 * the entity set.
 */
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
	public class InspectorActivityViewDAO : AbstractDAO<InspectorActivityView>
	{
		public InspectorActivityViewDAO(UnitOfWorkBase context) : base(context)
		{
		}

		public override List<InspectorActivityView> GetAll()
		{
			return _unitOfWork.ExecuteQuery<InspectorActivityView>("SELECT * FROM vwInspectorActivity").ToList();
		}

		/// <summary>
		/// Returns either every row or only the rows of one inspectorate.
		/// </summary>
		public List<InspectorActivityView> Get(long? inspectorate_Id)
		{
			// A null inspectorate_Id means no filter, giving the same rows as GetAll.
			if (!inspectorate_Id.HasValue)
				return _unitOfWork.ExecuteQuery<InspectorActivityView>("SELECT * FROM vwInspectorActivity").ToList();
			
			return _unitOfWork.ExecuteQuery<InspectorActivityView>("SELECT * FROM vwInspectorActivity WHERE Inspectorate_Id = {0}", inspectorate_Id).ToList();
		}
	}
}
