using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Файл, отправленный в ИФНС
    /// </summary>
    public class SendFileImns : DomainObject
    {
        public string FileName { get; set; }

        public string MessageId { get; set; }
    }
}
