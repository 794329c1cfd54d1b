using System.ComponentModel.DataAnnotations.Schema;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Файл сообщения обмена файлами
    /// </summary>
    public class FileExchange : DomainObject
    {
        public long FileExchangeMessage_Id { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Путь в файловом хранилище СМЭВ сервиса
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Путь к файлу на компьютере отправителя
        /// </summary>
        [NotMapped]
        public string LocalFilePath { get; set; }
    }
}
