namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Сообщения обмена с ФГИС УСМТ
    /// </summary>
    public class PlatformUSMTInformationMessageDAO : AbstractDAO<USMTInformationMessage>
    {
        /// <summary>
        /// Типы окончательных ответов УСМТ: их текст не заменяется квитанциями
        /// </summary>
        internal static readonly string[] FinalResultEventTypes = { "R01", "R02", "R03", "R04", "R05", "R06", "R07", "R08", "R09", "R10", "R12", "R13" };

        public PlatformUSMTInformationMessageDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Сообщение по идентификатору сообщения УСМТ; null, если его нет
        /// </summary>
        public USMTInformationMessage GetByMessageId(Guid messageId)
        {
            return DbSetView.FirstOrDefault(x => x.MessageId == messageId);
        }

        /// <summary>
        /// Отправленное сообщение, на которое пришёл ответ (по идентификатору исходного сообщения)
        /// </summary>
        public USMTInformationMessage GetByParentId(Guid parentId)
        {
            return DbSetView.FirstOrDefault(x => x.ParentId == parentId);
        }

        /// <summary>
        /// Записать состояние из квитанций в отправленные сообщения, ещё не получившие окончательного ответа
        /// </summary>
        /// <param name="statusText">Состояние</param>
        /// <param name="quotedParentIds">Идентификаторы исходных сообщений в кавычках: '{guid}'</param>
        public void AckUpdate(string statusText, List<string> quotedParentIds)
        {
            // Placeholders start at {1} because {0} is statusText: the 12 types give {1} to {12}.
            var finalTypes = string.Join(",", FinalResultEventTypes.Select((x, i) => "{" + (i + 1) + "}"));
            // statusText first, then the types in the same order, so positions match the
            // placeholders.
            var args = new List<object> { statusText };
            args.AddRange(FinalResultEventTypes);
            // quotedParentIds go into the SQL text as given and must be non-empty: an empty list
            // yields IN (), which SQL Server rejects. OR IS NULL is needed because NOT IN is never
            // true for a NULL type.
            _unitOfWork.ExecuteCommand(
                "UPDATE [dbo].[USMTInformationMessageSet] SET ResultText = {0}, ResultShortText = {0} WHERE ParentId IN ("
                + string.Join(",", quotedParentIds)
                + ") AND (ResultEventType NOT IN (" + finalTypes + ") OR ResultEventType IS NULL)",
                args.ToArray());
        }

        /// <summary>
        /// Поставить в очередь отправки запрос на удаление записи в УСМТ
        /// </summary>
        /// <param name="record">Сохранённая запись на удаление</param>
        /// <param name="isAuto">Отмечена автоматически (без инспектора-инициатора)</param>
        /// <returns>Сообщение-запрос; null, если у записи нет регионального номера документа</returns>
        public USMTInformationMessage CreateDeletedRecord(USMTDeletedRecords record, bool isAuto)
        {
            // Returns before Create is called, so no message is made.
            if (string.IsNullOrWhiteSpace(record.NumDocRegional))
            {
                return null;
            }
            var message = Create();
            message.CreatedOn = DateTime.Now;
            message.Inspectorate_Id = Current.Inspectorate_Id;
            // Auto-marked records carry no inspector.
            message.Inspector_Id = isAuto ? (long?)null : Current.Inspector_Id;
            // A new ParentId per request; GetByParentId and AckUpdate match replies by it.
            message.ParentId = Guid.NewGuid();
            message.USMTDeletedRecords_Id = record.Id;
            message.IsSent = false;
            // A null NumDocAdditional gives an empty element; the deletion date is sent without
            // time.
            message.Content = new XElement("Message",
                new XElement("DeleteRequest",
                    new XElement("NUM_DOC_REGIONAL", record.NumDocRegional),
                    new XElement("NUM_DOC_ADDITIONAL", record.NumDocAdditional),
                    new XElement("REGION_CODE", record.RegionCode),
                    new XElement("DELETION_DATE", record.CreateDate.ToString("yyyy-MM-dd")),
                    new XElement("DELETION_CAUSE", record.DeletionCause))).ToString();
            return message;
        }
    }
}
