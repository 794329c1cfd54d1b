/*
 * Marks deleted-record view rows for sending: for each row it adds a deletion record, asks the
 * information-message DAO to create a matching entry, and reports to an optional BackgroundWorker.
 * Each row uses its own UnitOfWorkPlatform, so an exception stops the loop while changes already
 * saved for earlier rows stay saved.
 */
using System;
using System.Collections.Generic;
using IS.DaldeNia.Platform.DAL.Common;
using System.ComponentModel;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common.AbstractUSMTLoader;

namespace IS.DaldeNia.DAL.Common
{ 
	public class USMTDeletedRecordsViewDAO : PlatformUSMTDeletedRecordsViewDAO
	{
        public USMTDeletedRecordsViewDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

		/// <summary>
		/// отметить на удаление
		/// </summary>
		/// <param name="list"></param>
		/// <param name="worker"></param>
		/// <param name="isAuto">признак проставленный пользователем</param>
		/// <param name="deletionCause">причина удаления</param>
		public void MarkForSending(List<USMTDeletedRecordsView> list, string deletionCause, BackgroundWorker worker = null, bool isAuto = false)
		{
			foreach (var n in list)
			{
				using (var context = new UnitOfWorkPlatform())
				{
					var deletedRecord = new USMTDeletedRecordsDAO(context).AddRecord(n.NumDocRegional, n.NumDocAdditional, (int)Current.RegionCode, DateTime.Now,deletionCause, n.TableName);
					// Status is set to 0 and saved only when CreateDeletedRecord returns an
					// object; otherwise this method saves nothing further for the row.
					if ((new USMTInformationMessageDAO(context)).CreateDeletedRecord(deletedRecord, isAuto) != null)
					{
						deletedRecord.Status = 0;
						context.SaveChanges();
					}
			
					if (worker != null)
					{
						// The -1 progress value carries no percentage; the log text travels in
						// USMTLoaderState, and ReportProgress throws unless WorkerReportsProgress
						// is set.
						worker.ReportProgress(
							-1, 
							new USMTLoaderState
							{
								log = String.Format(
									"{0:dd.MM.yyyy в HH:mm:ss} Помечена на удаление запись из таблицы {1} с номером: {2}", 
									DateTime.Now,
									n.TableName,
									n.NumDocRegional
								)
							}
						);
					}
				}
			}
		}
	}
}
