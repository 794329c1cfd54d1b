/*
 * Links one recipient inspector to one message, with its own deletion flag, so one recipient
 * hiding the message leaves it visible to the others.
 */
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Получатель сообщения обмена файлами
    /// </summary>
    public class FileExchangeMessageInspectorRecipient : DomainObject
    {
        public long FileExchangeMessage_Id { get; set; }

        public long InspectorRecipient_Id { get; set; }

        public virtual Inspector InspectorRecipient { get; set; }

        public bool IsDeletedByRecipient { get; set; }
    }
}
