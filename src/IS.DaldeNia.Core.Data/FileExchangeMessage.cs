/*
 * Holds a file exchange message from one sender inspector to any number of recipient inspectors,
 * with its attached files. The constructor creates empty collections, so files and recipients can
 * be added to a new message at once. Deletion is tracked separately: a flag here for the sender
 * and one per recipient row. The NotMapped properties are not stored and are filled for the
 * current inspector's view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Сообщение обмена файлами между инспекторами
    /// </summary>
    public class FileExchangeMessage : DomainObject
    {
        public FileExchangeMessage()
        {
            // Without these empty sets, adding a file or recipient to a newly built message would
            // hit a null collection.
            FileExchange = new HashSet<FileExchange>();
            InspectorRecipient = new HashSet<FileExchangeMessageInspectorRecipient>();
        }

        public string Comment { get; set; }

        public DateTime DateSend { get; set; }

        /// <summary>
        /// Marks the message deleted for the sender only; recipients keep their own flag on their
        /// rows.
        /// </summary>
        public bool IsDeletedBySender { get; set; }

        public long InspectorSender_Id { get; set; }

        public virtual Inspector InspectorSender { get; set; }

        /// <summary>
        /// Файлы сообщения
        /// </summary>
        public virtual ICollection<FileExchange> FileExchange { get; set; }

        /// <summary>
        /// Получатели
        /// </summary>
        public virtual ICollection<FileExchangeMessageInspectorRecipient> InspectorRecipient { get; set; }

        /// <summary>
        /// Входящее для текущего инспектора
        /// </summary>
        [NotMapped]
        public bool IsIncoming { get; set; }

        /// <summary>
        /// Инспекции получателей
        /// </summary>
        [NotMapped]
        public string InspectorateRecipients { get; set; }

        /// <summary>
        /// Имена файлов
        /// </summary>
        [NotMapped]
        public string ListFiles { get; set; }
    }
}
