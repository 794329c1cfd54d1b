// Stand-in for the SMEV integration service (another organisation's server, not to be had here), for the tests and the
// example only. Hosts, with Mono's WCF over BasicHttpBinding on 127.0.0.1, just the file store operations of the contract
// ISMEVService that the project calls (namespace http://tempuri.org/, the same actions and parameter names): SendFile and
// SendFileWithDocumentType keep the bytes they are sent in memory and hand out a path or a file id; GetFile returns them
// by that path or id; an unknown path or id is a fault.
// Run: mono SmevService.exe <port> (address http://127.0.0.1:<port>/SmevService); the tests and the example start it so.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.Threading;

namespace IS.DaldeNia.Stubs.SmevService
{
    /// <summary>Storage kind, as the client's EnumFileModelType (serialized by member name).</summary>
    public enum EnumFileModelType
    {
        DefaultStorage = 0,
        FileChed = 1,
        Photocopy = 2,
        FileExchange = 3
    }

    /// <summary>The file operations of the SMEV service contract.</summary>
    [ServiceContract(Name = "ISMEVService", Namespace = "http://tempuri.org/")]
    public interface ISmevFileService
    {
        [OperationContract(Action = "http://tempuri.org/ISMEVService/SendFileWithDocumentType", ReplyAction = "http://tempuri.org/ISMEVService/SendFileWithDocumentTypeResponse")]
        string SendFileWithDocumentType(byte[] byteArray, string objectType, string extention, EnumFileModelType fileType, string pguId);

        [OperationContract(Action = "http://tempuri.org/ISMEVService/GetFile", ReplyAction = "http://tempuri.org/ISMEVService/GetFileResponse")]
        Stream GetFile(string path, EnumFileModelType enumFileModelType);

        [OperationContract(Action = "http://tempuri.org/ISMEVService/SendFile", ReplyAction = "http://tempuri.org/ISMEVService/SendFileResponse")]
        string SendFile(byte[] byteArray, string operationType, string extention, EnumFileModelType enumFileModelType);
    }

    /// <summary>SMEV service stand-in: an in-memory file store behind the contract's file operations.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public sealed class SmevServiceStandIn : ISmevFileService
    {
        readonly ConcurrentDictionary<string, byte[]> _files = new ConcurrentDictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public static void Main(string[] args)
        {
            if (args.Length != 1) { Console.Error.WriteLine("usage: mono SmevService.exe <port>"); Environment.Exit(2); }
            var address = "http://127.0.0.1:" + int.Parse(args[0], CultureInfo.InvariantCulture) + "/SmevService";
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            var host = new ServiceHost(new SmevServiceStandIn());
            host.AddServiceEndpoint(typeof(ISmevFileService), binding, address);
            host.Open();
            Console.WriteLine("SMEV service stand-in listening on " + address);
            Thread.Sleep(Timeout.Infinite);
        }

        public string SendFile(byte[] byteArray, string operationType, string extention, EnumFileModelType enumFileModelType)
        {
            return Keep(string.Format("{0}/{1}/{2:N}{3}", enumFileModelType, operationType, Guid.NewGuid(), string.IsNullOrEmpty(extention) ? "" : "." + extention.TrimStart('.')), byteArray);
        }

        public string SendFileWithDocumentType(byte[] byteArray, string objectType, string extention, EnumFileModelType fileType, string pguId)
        {
            return Keep(Guid.NewGuid().ToString(), byteArray);
        }

        public Stream GetFile(string path, EnumFileModelType enumFileModelType)
        {
            byte[] data;
            if (path == null || !_files.TryGetValue(path, out data))
            {
                throw new FaultException("Файл не найден: " + path);
            }
            return new MemoryStream(data, false);
        }

        string Keep(string key, byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                throw new FaultException("Нет содержимого файла");
            }
            _files[key] = data;
            return key;
        }
    }
}
