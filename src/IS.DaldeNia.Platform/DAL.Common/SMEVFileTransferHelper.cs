namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.ServiceModel.Configuration;
    using System.Threading;

    using IS.DaldeNia.Platform.Common;
    using IS.DaldeNia.Platform.Core.Data.Consts;

    using SMEVServiceClient = IS.DaldeNia.DAL.Common.SMEVServiceReference.SMEVServiceClient;

    /// <summary>
    /// Передача файлов в хранилище СМЭВ сервиса и получение их оттуда
    /// </summary>
    public class SMEVFileTransferHelper
    {
        /// <summary>
        /// Контракт клиента СМЭВ сервиса в конфигурации
        /// </summary>
        private const string ContractName = "SMEVServiceReference.ISMEVService";

        /// <summary>
        /// Настроена ли в конфигурации приложения конечная точка СМЭВ сервиса
        /// </summary>
        public bool IsServiceConfigurated()
        {
            return FindEndpoint() != null;
        }

        /// <summary>
        /// Получить файл из хранилища; null, если не удалось (причина в reason)
        /// </summary>
        /// <param name="pathOrFileId">Путь в хранилище СМЭВ сервиса или идентификатор файла ЦХЭД</param>
        public Stream GetFile(string pathOrFileId, EnumFileModelType fileType, ref string reason)
        {
            string error;
            var result = Call(client =>
            {
                using (var file = client.GetFile(pathOrFileId, fileType))
                {
                    if (file == null)
                    {
                        return null;
                    }
                    var copy = new MemoryStream();
                    file.CopyTo(copy);
                    copy.Position = 0;
                    return copy;
                }
            }, out error);
            if (result == null)
            {
                reason = pathOrFileId + ": " + (error ?? "файл не найден");
            }
            return result;
        }

        /// <summary>
        /// Сохранить файл в хранилище СМЭВ сервиса
        /// </summary>
        /// <param name="extension">Расширение файла, с точкой или без неё</param>
        /// <returns>Путь к файлу в хранилище; пустая строка, если не удалось (причина в reason)</returns>
        public string SendFile(byte[] data, string objectType, string extension, UnitOfWorkBase unitOfWork, EnumFileModelType fileType, out string reason)
        {
            return CheckPath(Call(client => client.SendFile(data, objectType, NormalizeExtension(extension), fileType), out reason), ref reason);
        }

        /// <summary>
        /// Сохранить документ заявления ЕПГУ в ЦХЭД
        /// </summary>
        /// <returns>Идентификатор файла в ЦХЭД; пустая строка, если не удалось (причина в reason)</returns>
        public string SendFileChed(byte[] data, string objectType, string extension, string pguId, EnumFileModelType fileType, out string reason)
        {
            return CheckPath(Call(client => client.SendFileWithDocumentType(data, objectType, NormalizeExtension(extension), fileType, pguId), out reason), ref reason);
        }

        private static string CheckPath(string path, ref string reason)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                reason = reason ?? "СМЭВ сервис не вернул путь к файлу";
                return string.Empty;
            }
            return path;
        }

        private static string NormalizeExtension(string extension)
        {
            return extension == null ? null : extension.TrimStart('.');
        }

        /// <summary>
        /// Вызов СМЭВ сервиса через клиента по конечной точке из конфигурации
        /// </summary>
        private static T Call<T>(Func<SMEVServiceClient, T> call, out string error) where T : class
        {
            error = null;
            var endpoint = FindEndpoint();
            if (endpoint == null)
            {
                error = "СМЭВ сервис не настроен";
                return null;
            }
            SMEVServiceClient client = null;
            // клиент WCF в Mono передаёт завершение вызова в контекст синхронизации вызывающего потока:
            // поток окна, ждущий ответа, его не выполнил бы, поэтому вызов идёт без контекста
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                client = new SMEVServiceClient(endpoint.Name);
                var result = call(client);
                client.Close();
                return result;
            }
            catch (Exception ex)
            {
                if (client != null)
                {
                    client.Abort();
                }
                error = ex.GetFullMessage();
                return null;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        private static ChannelEndpointElement FindEndpoint()
        {
            var section = ConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
            return section == null
                ? null
                : section.Endpoints.Cast<ChannelEndpointElement>().FirstOrDefault(x => x.Contract == ContractName);
        }
    }
}
