using System.IO;
using System.IO.Compression;
using System.Text;

namespace IS.DaldeNia.Platform.SyncDB
{
    /// <summary>
    /// Сжатие пакетов синхронизации (GZip, текст в UTF-8)
    /// </summary>
    public static class ZipMethods
    {
        /// <summary>
        /// Сжать XML пакета
        /// </summary>
        public static MemoryStream Archive(StringBuilder xml)
        {
            var result = new MemoryStream();
            var data = Encoding.UTF8.GetBytes(xml.ToString());
            using (var zip = new GZipStream(result, CompressionMode.Compress, true))
            {
                zip.Write(data, 0, data.Length);
            }
            result.Position = 0;
            return result;
        }

        /// <summary>
        /// Распаковать пакет с текущей позиции потока
        /// </summary>
        public static MemoryStream Extract(MemoryStream zipped)
        {
            var result = new MemoryStream();
            using (var zip = new GZipStream(zipped, CompressionMode.Decompress, true))
            {
                zip.CopyTo(result);
            }
            result.Position = 0;
            return result;
        }
    }
}
