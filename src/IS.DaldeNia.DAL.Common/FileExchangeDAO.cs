/*
 * Data access for FileExchange records. SendFile reads the whole local file into memory and hands
 * the bytes to the transfer helper. On success it replaces FilePath with the value returned and
 * reports true.
 */
using System.IO;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
	public class FileExchangeDAO : AbstractDAO<FileExchange>
	{
		public FileExchangeDAO(UnitOfWorkBase context) : base(context)
		{
		}

		public bool SendFile(FileExchange file, out string error)
		{
			string result = file.LocalFilePath;
			var sender = new SMEVFileTransferHelper();
			// If the service is not configured, the local file is never opened and error gets a
			// fixed message.
			if (sender.IsServiceConfigurated())
			{
				using (var stream = new FileStream(result, FileMode.Open, FileAccess.Read))
				{
					var data = new byte[stream.Length];
					stream.Read(data, 0, data.Length);
					result = sender.SendFile(data, "file", Path.GetExtension(result), null, EnumFileModelType.FileExchange, out error);

					// An empty or whitespace result counts as failure, and FilePath keeps its old
					// value.
					if (string.IsNullOrWhiteSpace(result))
					{
						return false;
					}

					file.FilePath = result;
					return true;
				}
			}
			error = "СМЭВ сервис не настроен";
			return false;
		}
	}
}
