using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Сообщение обмена с ФГИС УСМТ
    /// </summary>
    public class USMTInformationMessage : DomainObject
    {
        public DateTime CreatedOn { get; set; }

        public long? Inspectorate_Id { get; set; }

        public long? Inspector_Id { get; set; }

        /// <summary>
        /// Содержимое сообщения
        /// </summary>
        public string Content { get; set; }

        public Guid? MessageId { get; set; }

        public Guid? ParentId { get; set; }

        public string ResultEventType { get; set; }

        public string ResultXml { get; set; }

        public string ResultText { get; set; }

        public string ResultShortText { get; set; }

        public int? ResultMessageType { get; set; }

        /// <summary>
        /// Объект УСМТ, созданный по сообщению
        /// </summary>
        public long? USMTObject_Id { get; set; }

        public DateTime? ProcessedOn { get; set; }

        /// <summary>
        /// Тип события (8 - I01, 9 - I02, 10 - I03, 19-24 - удаление записей реестров)
        /// </summary>
        public long? EventType_Id { get; set; }

        public bool IsSent { get; set; }

        /// <summary>
        /// Номер заявления ЕПГУ
        /// </summary>
        public string PguId { get; set; }

        public long? USMTDeletedRecords_Id { get; set; }
    }
}
