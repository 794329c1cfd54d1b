namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Фотокопия документа: изображение или путь к файлу в хранилище
    /// </summary>
    public class Photocopy : DomainObject
    {
        public byte[] Image { get; set; }

        public string Path { get; set; }
    }
}
