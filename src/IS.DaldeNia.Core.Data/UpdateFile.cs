/*
 * Stores the bytes of a program update file, with a version number that may be null.
 */
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Файл обновления программы
    /// </summary>
    public class UpdateFile : DomainObject
    {
        public int? Version { get; set; }

        public byte[] File { get; set; }
    }
}
