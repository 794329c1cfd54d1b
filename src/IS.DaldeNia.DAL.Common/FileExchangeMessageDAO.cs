/*
 * Loads file exchange messages with their sender, recipients, inspectorates and files. It fills
 * display fields from the current inspector's point of view: whether the message is incoming, plus
 * comma-separated lists of recipient inspectorates and file names. Deletion only marks the current
 * inspector's side, the sender flag or their own recipient row, and then saves, so the message
 * stays visible to the other parties.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
	public class FileExchangeMessageDAO : AbstractDAO<FileExchangeMessage>
	{
		public FileExchangeMessageDAO(UnitOfWorkBase context) : base(context)
		{
		}

		protected override IQueryable<FileExchangeMessage> DbSetView
		{
			// Eager loading lets GetById and GetAll build the display strings without further
			// queries per message.
			get { return DbSet.Include(x=>x.InspectorRecipient.Select(z=>z.InspectorRecipient.Inspectorate)).Include(x=>x.InspectorSender.Inspectorate).Include(x=>x.InspectorRecipient).Include(x=>x.FileExchange); }
		}

		public FileExchangeMessage GetById(long id, long currentInspector_Id)
		{
			var result = DbSetView.SingleOrDefault(x => x.Id == id);

			if (result != null)
			{
				// Any inspector other than the sender sees the message as incoming, whether or not
				// they are among its recipients.
				result.IsIncoming = result.InspectorSender_Id != currentInspector_Id;
				// Distinct collapses recipients who share an inspectorate: two inspectors of one
				// inspectorate give a single entry.
				result.InspectorateRecipients = string.Join(", ", result.InspectorRecipient.Select(x=>x.InspectorRecipient.Inspectorate.CodeWithName).Distinct().ToList());
				result.ListFiles = string.Join(", ", result.FileExchange.Select(x => x.FileName).ToList());	
			}
			
			return result;
		}

		/// <summary>
		/// Возвращает список сообщений пользователя
		/// </summary>
		public List<FileExchangeMessage> GetAll(long currentInspector_Id)
		{
			// Every message is loaded into memory before filtering. A message is kept if the
			// inspector sent it and has not deleted it, or received it and has not deleted their
			// recipient copy. The list is ordered newest first.
			return DbSetView.AsEnumerable().Select(p => new FileExchangeMessage
			{
				Id = p.Id, Comment = p.Comment, DateSend = p.DateSend, IsDeletedBySender = p.IsDeletedBySender, FileExchange = p.FileExchange, InspectorRecipient = p.InspectorRecipient,	InspectorSender = p.InspectorSender, InspectorSender_Id = p.InspectorSender_Id, IsIncoming = p.InspectorSender.Id != currentInspector_Id,
				InspectorateRecipients = string.Join(", ", p.InspectorRecipient.Select(x => x.InspectorRecipient.Inspectorate.CodeWithName).Distinct().ToList()),
				ListFiles = string.Join(", ", p.FileExchange.Select(x => x.FileName).ToList())
			}).Where(x=> (x.InspectorSender.Id == currentInspector_Id && !x.IsDeletedBySender) || (x.InspectorRecipient.Where(z => z.InspectorRecipient_Id == currentInspector_Id).Count() > 0 && !x.InspectorRecipient.Where(z => z.InspectorRecipient_Id == currentInspector_Id).FirstOrDefault().IsDeletedByRecipient)).OrderByDescending(x=>x.DateSend).ToList();
		}

		public void DeleteMessage(long fileExchangeMessage_Id, long currentInspector_Id)
		{
			var message = GetById(fileExchangeMessage_Id);

			// The sender's deletion is checked first, so a sender who is also a recipient only
			// sets the sender flag.
			if (message.InspectorSender_Id == currentInspector_Id)
				message.IsDeletedBySender = true;
			else
				message.InspectorRecipient.Where(x => x.InspectorRecipient_Id == currentInspector_Id).FirstOrDefault().IsDeletedByRecipient = true;

			_unitOfWork.SaveChanges();
		}

	}
}
