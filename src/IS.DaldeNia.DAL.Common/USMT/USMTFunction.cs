/*
 * Reads incoming USMT messages from a separate SQL Server database with the stored procedure
 * dbo.Zsp_ReadMessage and records them in the platform store through one unit of work. Each row is
 * dispatched on its parent id and its message type in column 5. Type 0 without a parent creates a
 * new information message. Type 2 sorts acknowledgement texts into per-status lists that are later
 * applied in bulk with AckUpdate. Types 3 and 4 update the stored request found by parent id, and
 * type 4 also updates the status of the object being deleted. Handled message ids are confirmed
 * through the base class's ReadMessageConfirm before any collected error is thrown, and stored
 * records that carry a PguId are handed back through the out list.
 */
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace IS.DaldeNia.DAL.Common.USMT
{
   /// <summary>
   /// Message reading on top of AbstractUSMTFunction, which supplies the connection string, the
   /// database name and the read confirmation.
   /// </summary>
   public class USMTFunction :AbstractUSMTFunction
    {
       #region ReadMessage
       /// <summary>
       /// Чтение сообщения УСМТ
       /// </summary>
       public List<Guid> ReadMessagge(out List<USMTInformationMessage> uSMTInformationMessagesWithPguId)
       {
           // Holds the short response text written by ResponseText through ref for type 3 rows; it
           // keeps the last row's value until overwritten.
           string responsTextInformMessage = null;
           // Same as above, but for type 4 deletion responses.
           string responsText = null;
           // Ids of type 0 information rows; after reading they are merged into
           // idResponseMessages, and their count goes into the notification text.
           var idDeleteMessage = new List<Guid>();
           // Every message id to be confirmed as read; this list is also the return value.
           var idResponseMessages = new List<Guid>();
           // Parent ids from type 2 acknowledgements, one list per known status text; each entry
           // is the Guid wrapped in single quotes and later passed to AckUpdate together with that
           // same text.
           var usmtMessagesConfirm = new List<string>();
           var usmtMessagesConfirmError = new List<string>();
           var usmtMessagesConfirmReject = new List<string>();
           var usmtMessagesConfirmAcceptMessege = new List<string>();
           var usmtMessagesConfirmErrorMessege = new List<string>();
           var usmtMessagesConfirmRejectMessege = new List<string>();
           var usmtMessagesConfirmResultError = new List<string>();
           uSMTInformationMessagesWithPguId = new List<USMTInformationMessage>();
           var apendKvitMessage = string.Empty;//строка с текущим текстом сообщения
           // Collects per-row and per-step error texts; if it is not empty at the end, it is
           // thrown only after the read ids have been confirmed.
           var globError = string.Empty;
         

           try
           {
               // All platform DAOs share this unit of work; the DAOs declared below stay null
               // until a row first needs them.
               using(var uow = new UnitOfWorkPlatform())
               {
               var usmtMessagesDAO = new PlatformUSMTInformationMessageDAO(uow);
               USMTDeletedRecordsDAO usmtDeletingDAO = null;
               NotificationDAO notificationDAO = null;
               USMTCarRestrictionAboutRegistrationDAO usmtCarRestrictionDAO = null;
               USMTWrittenOrStealingSpecialDocumentDAO usmtWrittenDAO = null;
               USMTUnavailableDocumentsDAO usmtUnavailableDocumentsDAO = null;
               USMTExcludeDateFromTheRegistryDAO usmtExcludeDateFromTheRegistryDAO = null;
               // Separate connection to the USMT database; the reader and the platform unit of
               // work are used side by side inside it.
               using(var conn = new SqlConnection(GetUsmtConnectionString()))
               {
                   conn.Open();
                   // Switches the connection's current database so the unqualified procedure name
                   // resolves in usmtDatabaseName; a CommandTimeout of 0 means the command never
                   // times out.
                   var cmdUse = new SqlCommand("USE " + usmtDatabaseName, conn);
                   cmdUse.CommandTimeout = 0;
                   cmdUse.ExecuteScalar();

                   // Columns used from the reader: 0 message id, 1 parent id, 2 event type code, 3
                   // XML body, 5 message type, 6 processing date.
                   var cmd = new SqlCommand("dbo.Zsp_ReadMessage", conn) {CommandType = System.Data.CommandType.StoredProcedure};
                   var reader = cmd.ExecuteReader();
                   var countMessage = 0;
                   // Each row runs in its own try, so a failing row only adds text to globError
                   // and the loop moves on to the next row.
                   while(reader.Read())
                   {
                       Guid? messageId = null;
                       Guid? parentId = null;
                       try
                       {
                           // The as-cast gives null when the column holds DBNull or a value that
                           // is not a Guid.
                           messageId = reader.GetValue(0) as Guid?;
                           parentId = reader.GetValue(1) as Guid?;
                           // The check runs before a row is handled and countMessage starts at 0,
                           // so at most 101 counted rows are handled per call. Rows that do not
                           // increment the counter, such as a type 3 row with no stored match, do
                           // not use up this limit.
                           if(countMessage > 100)
                           {
                               break;
                           }
                           if(!parentId.HasValue && (int?) reader.GetValue(5) == 0)
                           {
                               // A record is created only when none exists yet for this message
                               // id, so a row delivered again is not stored twice; it is still
                               // queued and counted below.
                               if(messageId.HasValue && usmtMessagesDAO.GetByMessageId(messageId.Value) == null)
                               {
                                   // New information messages are attached to the inspectorate
                                   // returned by GetZeroInspectorate.
                                   var inspectorate = new InspectorateDAO(uow).GetZeroInspectorate();
                                   var message = usmtMessagesDAO.Create();
                                   message.CreatedOn = DateTime.Now;
                                   message.Inspectorate_Id = inspectorate.Id;
                                   message.Content = reader.GetValue(3).ToString();
                                   message.MessageId = messageId;
                                   message.ResultEventType = reader.GetValue(2).ToString();
                                   message.ResultXml = reader.GetValue(3).ToString();
                                   message.ResultMessageType = (int?) reader.GetValue(5);
                                   long? usmtObjectId;
                                   // Returns the full text and also gives the short text and the
                                   // related object id through out parameters.
                                   message.ResultText = new USMTQueryInfo().ResponseTextInformationMessage(message.ResultXml, out apendKvitMessage, out usmtObjectId);
                                   message.ResultShortText = apendKvitMessage;
                                   message.USMTObject_Id = usmtObjectId;

                                   var date = reader.GetValue(6) as DateTime?;
                                   if(date.HasValue)
                                   {
                                       message.ProcessedOn = (DateTime?) reader.GetValue(6);
                                   }
                                   var messageType = reader.GetValue(2).ToString();
                                   // Case-insensitive mapping: I01 gives 8, I02 gives 9, I03 gives
                                   // 10; any other code leaves EventType_Id as the DAO created it.
                                   if(string.Equals(messageType, "I01", StringComparison.CurrentCultureIgnoreCase))
                                       message.EventType_Id = 8;
                                   else if(string.Equals(messageType, "I02", StringComparison.CurrentCultureIgnoreCase))
                                       message.EventType_Id = 9;
                                   else if(string.Equals(messageType, "I03", StringComparison.CurrentCultureIgnoreCase))
                                       message.EventType_Id = 10;

                                   // Saved once per row, so messages stored before a later row
                                   // fails stay saved.
                                   message.IsSent = true;
                                   uow.SaveChangesWithoutCheck();
                               }
                               if(messageId.HasValue)
                               {
                                   idDeleteMessage.Add(messageId.Value);
                               }
                               // Duplicates skipped above still count toward the limit and the
                               // notification count.
                               countMessage++;
                               continue;
                           }

                           // Type 2 is an acknowledgement: ResponseText turns the XML into a
                           // status text, and the code text comes back through ref. A known status
                           // text only queues the quoted parent id; any other text is written
                           // straight to the stored records.
                           if(parentId.HasValue && (int?) reader.GetValue(5) == 2)
                           {
                               var usmtResultDeleteRecordEvent = string.Empty;
                               var responsCodeText = string.Empty;
                               usmtResultDeleteRecordEvent = new PlatformUSMTQueryInfo().ResponseText(reader.GetValue(3).ToString(), ref responsCodeText);
                               var deleteMessage = messageId.Value;

                               if(string.Equals(usmtResultDeleteRecordEvent, "Обработано успешно", StringComparison.CurrentCultureIgnoreCase))
                               {
                                   // A parent Guid becomes the same text in single quotes, the
                                   // form AckUpdate receives.
                                   usmtMessagesConfirm.Add(string.Format("'{0}'", parentId));
                               }

                               else if(string.Equals(usmtResultDeleteRecordEvent, "Ошибка при обработке сообщения",
                                   StringComparison.CurrentCultureIgnoreCase))
                               {
                                   usmtMessagesConfirmError.Add(string.Format("'{0}'", parentId));
                               }

                               else if(string.Equals(usmtResultDeleteRecordEvent, "Отказано обработки", StringComparison.CurrentCultureIgnoreCase))
                               {
                                   usmtMessagesConfirmReject.Add(string.Format("'{0}'", parentId));
                               }
                               else if(string.Equals(usmtResultDeleteRecordEvent, "Сообщение принято", StringComparison.CurrentCultureIgnoreCase))
                               {
                                   usmtMessagesConfirmAcceptMessege.Add(string.Format("'{0}'", parentId));
                               }
                               else if(string.Equals(usmtResultDeleteRecordEvent, "Ошибка", StringComparison.CurrentCultureIgnoreCase))
                               {
                                   usmtMessagesConfirmErrorMessege.Add(string.Format("'{0}'", parentId));
                               }
                               else if(string.Equals(usmtResultDeleteRecordEvent, "Отказ в приёме сообщения",
                                   StringComparison.CurrentCultureIgnoreCase))
                               {
                                   usmtMessagesConfirmRejectMessege.Add(string.Format("'{0}'", parentId));
                               }
                               else if(string.Equals(usmtResultDeleteRecordEvent, "Ошибка получения результата",
                                   StringComparison.CurrentCultureIgnoreCase))
                               {
                                   usmtMessagesConfirmResultError.Add(string.Format("'{0}'", parentId));
                               }
                               else
                               {
                                   // Writes the texts to every platform record with this ParentId
                                   // whose ResultEventType is null or not one of the listed R
                                   // codes. R11 is not in the list, so records with R11 are
                                   // updated.
                                   uow.ExecuteCommand(@"UPDATE [dbo].[USMTInformationMessageSet] SET ResultText = {0}, ResultShortText = {1} WHERE ParentId = {2} AND 
                                                            (ResultEventType NOT IN({3},{4},{5},{6},{7},{8},{9},{10},{11},{12},{13},{14}) or ResultEventType IS NULL)",
                                       usmtResultDeleteRecordEvent, responsCodeText, parentId,
                                       "R01", "R02", "R03", "R04", "R05", "R06",
                                       "R07", "R08", "R09", "R10", "R12", "R13");
                               }

                               // The acknowledgement is confirmed whatever its status text was.
                               idResponseMessages.Add(deleteMessage);
                               countMessage++;

                               // The stored request is handed back to the caller only when it
                               // exists and has a PguId.
                               var information = usmtMessagesDAO.GetByParentId(parentId.Value);
                               if(information == null || information.PguId == null)
                               {
                                   continue;
                               }
                               uSMTInformationMessagesWithPguId.Add(information);
                               continue;
                           }

                           // Type 3 answers a query. The stored request is updated only when
                           // AppertainResultEventTypeStringValue returns false for its current
                           // event type; the id is confirmed either way.
                           if(parentId.HasValue && (int?) reader.GetValue(5) == 3)
                           {
                               var message = usmtMessagesDAO.GetByParentId(parentId.Value);
                               // Notification text is built as this prefix, the parent id, a line
                               // break and the short result text.
                               apendKvitMessage = "Пришел ответ из МСХ на сообщение с номером: ";
                               if(message != null)
                               {
                                   var resEventType = message.ResultEventType;
                                   if(!AppertainResultEventTypeStringValue(resEventType))
                                   {
                                       if(messageId.HasValue)
                                       {
                                           message.MessageId = messageId;
                                       }
                                       message.ResultEventType = reader.GetValue(2).ToString();
                                       message.ResultXml = reader.GetValue(3).ToString();
                                       message.ResultMessageType = (int?) reader.GetValue(5);
                                       // Full text goes to ResultText and the short text comes
                                       // back through ref into responsTextInformMessage.
                                       message.ResultText = new PlatformUSMTQueryInfo().ResponseText(message.ResultXml, ref responsTextInformMessage);
                                       message.ResultShortText = responsTextInformMessage;

                                       var date = reader.GetValue(6) as DateTime?;
                                       if(date.HasValue)
                                       {
                                           message.ProcessedOn = (DateTime?) reader.GetValue(6);
                                       }
                                       uow.SaveChangesWithoutCheck();
                                       apendKvitMessage += message.ParentId + Environment.NewLine + message.ResultShortText;

                                       // A notification is sent only when the new event type is
                                       // not AK1, the request is not linked to a deletion record
                                       // and it has an inspector.
                                       if(!string.Equals(message.ResultEventType, "AK1", StringComparison.CurrentCultureIgnoreCase) &&
                                           !message.USMTDeletedRecords_Id.HasValue && message.Inspector_Id != null)
                                       {
                                           if(notificationDAO == null)
                                               notificationDAO = new NotificationDAO(uow);
                                           notificationDAO.AddNotification(message.Inspectorate_Id.Value, apendKvitMessage,
                                               NotificationTypeConst.NotificationInformation,
                                               NotificationTypeForGroupingConst.USMTQuery, DateTime.Now,
                                               message.Inspector_Id.Value);
                                       }
                                       // Counted only when the stored request was actually
                                       // updated.
                                       countMessage++;
                                       if(message.PguId != null)
                                       {
                                           uSMTInformationMessagesWithPguId.Add(message);
                                       }
                                   }
                               }

                               // Confirmed even when no stored request matched or the update was
                               // skipped.
                               idResponseMessages.Add(messageId.Value);
                               continue;
                           }
                           // Type 4 answers a deletion request: the stored request is updated, and
                           // so is the status of the object it refers to.
                           if(parentId.HasValue && (int?) reader.GetValue(5) == 4)
                           {

                               var message = usmtMessagesDAO.GetByParentId(parentId.Value);
                               apendKvitMessage = "Пришел ответ из МСХ на запрос удаления с номером: ";
                               if(message != null)
                               {
                                   if(messageId.HasValue)
                                   {
                                       message.MessageId = messageId;
                                   }
                                   message.ResultEventType = reader.GetValue(2).ToString();
                                   message.ResultXml = reader.GetValue(3).ToString();
                                   message.ResultMessageType = (int?) reader.GetValue(5);
                                   message.ResultText = new PlatformUSMTQueryInfo().ResponseText(message.ResultXml, ref responsText);
                                   message.ResultShortText = responsText;
                                   var date = reader.GetValue(6) as DateTime?;
                                   if(date.HasValue)
                                   {
                                       message.ProcessedOn = (DateTime?) reader.GetValue(6);
                                   }

                                   //обновление состояния удаляемого объекта
                                   if(message.USMTDeletedRecords_Id != null)
                                   {
                                       if(usmtDeletingDAO == null)
                                           usmtDeletingDAO = new USMTDeletedRecordsDAO(uow);
                                       // Status becomes 3 when the XML contains the text "Error"
                                       // anywhere, otherwise 2; a deletion record takes precedence
                                       // over the EventType_Id branches below.
                                       usmtDeletingDAO.GetById(message.USMTDeletedRecords_Id.Value).Status =
                                           message.ResultXml.Contains("Error") ? 3 : 2;
                                   }
                                   else if(message.EventType_Id == 19)
                                   {
                                       if(usmtCarRestrictionDAO == null)
                                           usmtCarRestrictionDAO = new USMTCarRestrictionAboutRegistrationDAO(uow);
                                       var objCarDelete = usmtCarRestrictionDAO.GetById(message.USMTObject_Id.Value);
                                       objCarDelete.Status = message.ResultXml.Contains("Error") ? 3 : 2;
                                       objCarDelete.ResultText = message.ResultText;
                                   }
                                   else if(message.EventType_Id == 20)
                                   {
                                       if(usmtWrittenDAO == null)
                                           usmtWrittenDAO = new USMTWrittenOrStealingSpecialDocumentDAO(uow);
                                       var objWrittenDelete = usmtWrittenDAO.GetById(message.USMTObject_Id.Value);
                                       objWrittenDelete.Status = message.ResultXml.Contains("Error") ? 3 : 2;
                                       objWrittenDelete.ResultText = message.ResultText;
                                   }
                                   else if(message.EventType_Id == 21)
                                   {
                                       if(usmtUnavailableDocumentsDAO == null)
                                           usmtUnavailableDocumentsDAO = new USMTUnavailableDocumentsDAO(uow);
                                       var objUnavailableDelete = usmtUnavailableDocumentsDAO.GetById(message.USMTObject_Id.Value);
                                       objUnavailableDelete.Status = message.ResultXml.Contains("Error") ? 3 : 2;
                                       objUnavailableDelete.ResultText = message.ResultText;
                                   }
                                   else if(message.EventType_Id == 22 ||
                                       message.EventType_Id == 24 ||
                                       message.EventType_Id == 23)
                                   {
                                       if(usmtExcludeDateFromTheRegistryDAO == null)
                                           usmtExcludeDateFromTheRegistryDAO = new USMTExcludeDateFromTheRegistryDAO(uow);
                                       var objExcludeDateDelete = usmtExcludeDateFromTheRegistryDAO.GetById(message.USMTObject_Id.Value);
                                       objExcludeDateDelete.Status = message.ResultXml.Contains("Error") ? 3 : 2;
                                       objExcludeDateDelete.ResultText = message.ResultText;
                                   }

                                   // One save covers both the message and the object status.
                                   uow.SaveChangesWithoutCheck();
                                   apendKvitMessage += message.ParentId + " " + Environment.NewLine + " " + message.ResultShortText;

                                   // Grouped as USMTDelete for deletion records and as USMTQuery
                                   // otherwise; no notification is sent without an inspector.
                                   if(notificationDAO == null)
                                       notificationDAO = new NotificationDAO(uow);
                                   if(message.Inspector_Id != null)
                                   {
                                       notificationDAO.AddNotification(message.Inspectorate_Id.Value, apendKvitMessage,
                                           NotificationTypeConst.NotificationInformation,
                                           message.USMTDeletedRecords_Id != null
                                               ? NotificationTypeForGroupingConst.USMTDelete
                                               : NotificationTypeForGroupingConst.USMTQuery, DateTime.Now,
                                           message.Inspector_Id.Value);
                                   }
                                   countMessage++;
                               }

                               // Type 4 ids are confirmed whether or not a stored request matched.
                               idResponseMessages.Add(messageId.Value);
                           }
                       }
                       catch(Exception ec)
                       {
                           // Error text includes the message id when it was read before the
                           // failure.
                           globError += "Возникла ошибка при получение сообщения УСМТ. " +
                               (messageId.HasValue ? messageId.ToString() : string.Empty) + " " + ExceptionHelper.GetFullMessage(ec) + " " + Environment.NewLine;
                       }
                   }
                   // Reading is finished; the USMT connection is closed before the status updates,
                   // which go through the platform DAO. If one AckUpdate throws, the remaining
                   // AckUpdate calls in this try are skipped.
                   try
                   {
                       conn.Close();
                       // Each list is passed with the same status text it was matched on; empty
                       // lists are not sent.
                       if(usmtMessagesConfirm.Count > 0)
                           usmtMessagesDAO.AckUpdate("Обработано успешно", usmtMessagesConfirm);
                       if(usmtMessagesConfirmError.Count > 0)
                           usmtMessagesDAO.AckUpdate("Ошибка при обработке сообщения", usmtMessagesConfirmError);
                       if(usmtMessagesConfirmReject.Count > 0)
                           usmtMessagesDAO.AckUpdate("Отказано обработки", usmtMessagesConfirmReject);
                       if(usmtMessagesConfirmAcceptMessege.Count > 0)
                           usmtMessagesDAO.AckUpdate("Сообщение принято", usmtMessagesConfirmAcceptMessege);
                       if(usmtMessagesConfirmErrorMessege.Count > 0)
                           usmtMessagesDAO.AckUpdate("Ошибка", usmtMessagesConfirmErrorMessege);
                       if(usmtMessagesConfirmRejectMessege.Count > 0)
                           usmtMessagesDAO.AckUpdate("Отказ в приёме сообщения", usmtMessagesConfirmRejectMessege);
                       if(usmtMessagesConfirmResultError.Count > 0)
                           usmtMessagesDAO.AckUpdate("Ошибка получения результата", usmtMessagesConfirmResultError);
                   }
                   catch(Exception)
                   {
                       globError += "Возникла ошибка при обновлении подтверждающих сообщения УСМТ. ";
                   }
               }
               // Runs after the USMT connection is disposed. Information message ids are added for
               // confirmation, and every inspector of every inspectorate gets one notification
               // with the count; for example, 3 type 0 rows give the text "Пришло 3 информационных
               // сообщений из УСМТ ".
               if(idDeleteMessage.Count != 0)
               {
                   try
                   {
                       // The merge sits inside this try, so a failure before it finishes leaves
                       // later information ids unconfirmed.
                       foreach(var guid in idDeleteMessage)
                       {
                           idResponseMessages.Add(guid);
                       }

                       //получаем инспекторов
                     
                           var inspectorates = new InspectorateDAO(uow).GetAll();
                           apendKvitMessage = string.Format("Пришло {0} информационных сообщений из УСМТ ",
                               idDeleteMessage.Count);
                           foreach(var inspectorate in inspectorates)
                           {
                               var inspectors = new InspectorDAO(uow).GetByInspectorateId(inspectorate.Id);
                               foreach(var usmtUser in inspectors)
                               {
                                   new NotificationDAO(uow).AddNotification(inspectorate.Id,
                                       apendKvitMessage, NotificationTypeConst.NotificationInformation,
                                       NotificationTypeForGroupingConst.USMTInformation, DateTime.Now,
                                       usmtUser.Id);
                               }
                           }
                   }
                   catch(Exception)
                   {
                       globError += "Возникла ошибка при отправке уведомлений. ";
                   }
               }
               }
           }
           catch(Exception ex)
           {
               // On a failure outside the row handlers, whatever ids were collected are confirmed
               // first, then the error is rethrown wrapped with the collected globError text.
               if(idResponseMessages.Count != 0)//если удалось вытащить сообщения, то подтверждаем прочтение
                   base.ReadMessageConfirm(idResponseMessages);
               throw new ApplicationException("Возникла ошибка при получение сообщения УСМТ. " + ExceptionHelper.GetFullMessage(ex) + " " + Environment.NewLine + " " + globError,ex);
           }
           
           // Confirmation happens before row errors are thrown, so handled messages are confirmed
           // even when some rows failed.
           base.ReadMessageConfirm(idResponseMessages);
           if(!string.IsNullOrEmpty(globError))
           {
               throw new ApplicationException(globError);
           }
           // Returns the confirmed ids, which include the information ids only if the merge above
           // ran.
           return idResponseMessages;
       }
       #endregion 
    }
}
