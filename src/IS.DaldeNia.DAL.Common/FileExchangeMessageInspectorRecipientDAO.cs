/*
 * Plain data access for the recipient rows of file exchange messages, using only base class
 * behaviour.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
	public class FileExchangeMessageInspectorRecipientDAO : AbstractDAO<FileExchangeMessageInspectorRecipient>
	{
		public FileExchangeMessageInspectorRecipientDAO(UnitOfWorkBase unitOfWork)
			: base(unitOfWork)
		{
		}
	}
}
