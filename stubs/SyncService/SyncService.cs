// Stand-in for the central DaldeNia sync service (not part of the product): hosts the IDaldeNiaSyncService contract on
// net.tcp://127.0.0.1:<port>/DaldeNiaSyncService with a sessionful NetTcpBinding (no security), keeps in memory the rows
// each inspectorate uploads, stamps them with its own row version, applies uploaded deletion logs and serves the rows
// back; refuses another inspectorate's Id (IDConflict); files go through a folder.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Threading;
using System.Xml;
using IS.DaldeNia.DAL.Common.DaldeNiaServiceReference;
using IS.DaldeNia.Platform.SyncDB;

namespace IS.DaldeNia.Stubs.SyncService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Single, IncludeExceptionDetailInFaults = true)]
    public class SyncService : IDaldeNiaSyncService
    {
        const int MessageMaxSize = 524288;

        /// <summary>
        /// Rows of one table as uploaded: columns of the last package, and per Id the values, the service's stamp, the uploader
        /// and the inspectorate the service first received the row from.
        /// </summary>
        sealed class Table
        {
            public DataTable Schema;
            public readonly Dictionary<long, (object[] Values, long Stamp, long Uploader, long Origin)> Rows = new Dictionary<long, (object[], long, long, long)>();
        }

        static readonly object Lock = new object();
        static readonly Dictionary<string, Table> Tables = new Dictionary<string, Table>();
        static readonly Dictionary<string, long> UploadedVersions = new Dictionary<string, long>();
        static readonly Dictionary<long, int?> Regions = new Dictionary<long, int?>();
        static long _stamp;
        static ServiceHost _host;

        /// <summary>Version of the service (DbVersion.Version of the databases it serves, e.g. 2021).</summary>
        public static int Version;
        /// <summary>Folder of exchanged files: OUT\code holds what inspectorate code sent, IN\code what waits for it.</summary>
        public static string Folder;

        readonly Dictionary<string, MemoryStream> _uploads = new Dictionary<string, MemoryStream>();
        readonly Dictionary<string, MemoryStream> _downloads = new Dictionary<string, MemoryStream>();
        MemoryStream _file = new MemoryStream();

        /// <summary>Starts the service on 127.0.0.1:port; address net.tcp://127.0.0.1:port/DaldeNiaSyncService.</summary>
        public static void Start(int port, string folder, int version)
        {
            Folder = folder;
            Version = version;
            var binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 4 * MessageMaxSize };
            binding.ReaderQuotas.MaxArrayLength = 4 * MessageMaxSize;
            _host = new ServiceHost(typeof(SyncService));
            // WCF's default session throttling (.NET 4: 100 sessions per processor; a session left open by its client closes
            // after the binding's ReceiveTimeout, 10 minutes). Mono admits min(MaxConcurrentSessions, MaxConcurrentCalls)
            // open sessions, so calls get the sessions' bound.
            var sessions = 100 * Environment.ProcessorCount;
            _host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentSessions = sessions, MaxConcurrentCalls = sessions,
                MaxConcurrentInstances = sessions + 16 * Environment.ProcessorCount });
            _host.AddServiceEndpoint(typeof(IDaldeNiaSyncService), binding, "net.tcp://127.0.0.1:" + port + "/DaldeNiaSyncService");
            _host.Open();
        }

        public static void Stop()
        {
            _host?.Close();
            _host = null;
        }

        public static void Main(string[] args)
        {
            if (args.Length != 3) { Console.Error.WriteLine("usage: mono SyncService.exe <port> <files folder> <version>"); Environment.Exit(2); }
            Start(int.Parse(args[0], CultureInfo.InvariantCulture), args[1], int.Parse(args[2], CultureInfo.InvariantCulture));
            Console.WriteLine("Sync service stand-in listening on net.tcp://127.0.0.1:" + args[0] + "/DaldeNiaSyncService");
            Thread.Sleep(Timeout.Infinite);
        }

        static long Stamp(object v) => v is byte[] b ? b.Aggregate(0L, (x, y) => x << 8 | y) : v == null || v is DBNull ? 0 : Convert.ToInt64(v);

        static byte[] Bytes(long v) => BitConverter.GetBytes(v).Reverse().ToArray();

        public bool Ping() => true;

        public string GetServiceVersion() => Version.ToString(CultureInfo.InvariantCulture);

        public string GetServiceFolder() => Folder;

        /// <summary>Compares the database version with the service's and remembers the inspectorate's region.</summary>
        public string CheckVersion(long inspectorate_Id, int inspectorateCode, string inspector, int? dbVersion, int? dbregionCode, int? dbinspectorateCode)
        {
            lock (Lock) Regions[inspectorate_Id] = dbregionCode;
            return dbVersion == Version ? "" : "Версия базы данных " + dbVersion + " не совпадает с версией сервиса " + Version + ".";
        }

        public long GetMinVersion(string tableName, long inspectorate_Id)
        {
            lock (Lock) return UploadedVersions.TryGetValue(Consts.GetTableOfView(tableName) + inspectorate_Id, out var v) ? v : 0;
        }

        public void GetPackage(string tableName, long inspectorate_Id, byte[] data)
        {
            if (!_uploads.TryGetValue(tableName, out var m)) _uploads[tableName] = m = new MemoryStream();
            m.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Stores the uploaded package's rows; with optimize, a row equal to the stored one keeps its stamp. A row the uploader
        /// never received (no ReplicateTimestamp) under the Id of another inspectorate's row is not stored: IDConflict.
        /// </summary>
        public List<ServerResult> UploadPackage(string tableName, long inspectorate_Id, bool optimize)
        {
            if (!_uploads.TryGetValue(tableName, out var m)) return new List<ServerResult> { new ServerResult { Result = ServerResultConsts.Error, Value = "Пакет не получен." } };
            _uploads.Remove(tableName);
            m.Position = 0;
            var data = new DataSet();
            data.ReadXml(new XmlTextReader(new StringReader(Encoding.UTF8.GetString(ZipMethods.Extract(m).ToArray()))), XmlReadMode.ReadSchema);
            var rows = data.Tables[0];
            var conflicts = new List<long>();
            long last = Store(tableName, rows, inspectorate_Id, optimize, conflicts);
            var results = conflicts.Select(id => new ServerResult { Result = ServerResultConsts.IDConflict, Value = id }).ToList();
            if (rows.Rows.Count == 0 || conflicts.Count < rows.Rows.Count) results.Insert(0, new ServerResult { Result = ServerResultConsts.Success });
            results.ForEach(r => { r.NumberRecords = rows.Rows.Count; r.LastTimestamp = Bytes(last); });
            return results;
        }

        /// <summary>Rows the service itself holds (the region's options), served to every inspectorate.</summary>
        public static void Seed(string tableName, DataTable rows) => Store(tableName, rows, 0, false, new List<long>());

        static long Store(string tableName, DataTable rows, long inspectorate_Id, bool optimize, List<long> conflicts)
        {
            var key = Consts.GetTableOfView(tableName);
            var own = new HashSet<long>();
            if (rows.Columns.Contains("ReplicateTimestamp"))
            {
                own.UnionWith(rows.Rows.Cast<DataRow>().Where(r => r["ReplicateTimestamp"] is DBNull).Select(r => Convert.ToInt64(r["Id"])));
                rows.Columns.Remove("ReplicateTimestamp");
            }
            long last = 0;
            lock (Lock)
            {
                if (!Tables.TryGetValue(key, out var table)) Tables[key] = table = new Table();
                table.Schema = rows.Clone();
                foreach (DataRow row in rows.Rows)
                {
                    long id = Convert.ToInt64(row["Id"]);
                    last = Math.Max(last, Stamp(row["UpdateTimestamp"]));
                    var values = rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName.EndsWith("Timestamp") ? null : row[c]).ToArray();
                    var held = table.Rows.TryGetValue(id, out var old);
                    if (held && old.Origin != inspectorate_Id && own.Contains(id)) { conflicts.Add(id); continue; }
                    if (optimize && held && old.Values.SequenceEqual(values)) continue;
                    table.Rows[id] = (values, ++_stamp, inspectorate_Id, held ? old.Origin : inspectorate_Id);
                }
                if (key == "[dbo].[LogDeleteSet]")
                    foreach (DataRow row in rows.Rows)
                        if (!conflicts.Contains(Convert.ToInt64(row["Id"])) && Tables.TryGetValue((string)row["TableName"], out var logged)) logged.Rows.Remove(Convert.ToInt64(row["RecordDeletedId"]));
                if (last > 0) UploadedVersions[key + inspectorate_Id] = last;
            }
            return last;
        }

        /// <summary>
        /// Packs the next page of the table's rows stamped after minVersion (and after lastTimestamp, the last row of the
        /// previous page); the caller's own rows come back only when it asks for everything (minVersion 0); with regionOnly,
        /// only rows uploaded from the caller's region.
        /// </summary>
        public int PrepareDownloadTable(string tableName, long inspectorate_Id, long minVersion, int inspectorateCode, bool isFull, bool regionOnly, byte[] lastTimestamp)
        {
            DataTable page;
            lock (Lock)
            {
                if (!Tables.TryGetValue(Consts.GetTableOfView(tableName), out var table)) return 0;
                long after = Math.Max(minVersion, Stamp(lastTimestamp));
                Regions.TryGetValue(inspectorate_Id, out var own);
                page = table.Schema.Clone();
                page.Columns.Add("ReplicateTimestamp", typeof(byte[]));
                foreach (DataColumn c in page.Columns) c.ReadOnly = false;
                foreach (var r in table.Rows.Values.Where(x => x.Stamp > after && (minVersion == 0 || x.Uploader != inspectorate_Id)
                             && (!regionOnly || Regions.TryGetValue(x.Uploader, out var region) && region == own)).OrderBy(x => x.Stamp)
                             .Take(Consts.TableCountRecords[tableName]))
                {
                    var row = page.Rows.Add(r.Values);
                    row["UpdateTimestamp"] = row["ReplicateTimestamp"] = Bytes(r.Stamp);
                }
            }
            var xml = new StringBuilder();
            var set = new DataSet();
            set.Tables.Add(page);
            set.WriteXml(new XmlTextWriter(new StringWriter(xml)), XmlWriteMode.WriteSchema);
            _downloads[tableName] = ZipMethods.Archive(xml);
            return page.Rows.Count;
        }

        public byte[] DownloadPackage(string tableName, long inspectorate_Id) => Next(_downloads[tableName]);

        static byte[] Next(MemoryStream m)
        {
            var buffer = new byte[Math.Min(MessageMaxSize, m.Length - m.Position)];
            m.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        public bool UploadFinish(long inspectorate_Id, int inspectorateCode, string inspector, bool isCorrect) => true;

        public bool DownloadFinish(long inspectorate_Id, int inspectorateCode, string inspector, bool isCorrect, string errorText) => true;

        /// <summary>Folder of the files for one inspectorate code; "###path" when it had to be created.</summary>
        static string Box(string kind, string code, out List<string> created)
        {
            var path = Path.Combine(Folder, kind, code);
            created = Directory.Exists(path) ? null : new List<string> { "###" + path };
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Names of the offered files the service has not yet received from this inspectorate.</summary>
        public List<string> CheckFiles(List<string> startList, string InspectorateCode, long inspectorate_Id)
        {
            _file = new MemoryStream();
            var box = Box("OUT", InspectorateCode, out var created);
            return created ?? startList.Where(n => !File.Exists(Path.Combine(box, n))).ToList();
        }

        public void GetPackageOfFile(byte[] data, long inspectorate_Id) => _file.Write(data, 0, data.Length);

        /// <summary>Keeps the received file and puts a copy in the IN folder of every other inspectorate.</summary>
        public bool SaveFile(string filename, string InspectorateCode, long inspectorate_Id)
        {
            var data = _file.ToArray();
            File.WriteAllBytes(Path.Combine(Box("OUT", InspectorateCode, out _), filename), data);
            _file = new MemoryStream();
            Directory.CreateDirectory(Path.Combine(Folder, "IN"));
            foreach (var inbox in Directory.GetDirectories(Path.Combine(Folder, "IN")).Where(d => Path.GetFileName(d) != InspectorateCode))
                File.WriteAllBytes(Path.Combine(inbox, filename), data);
            return true;
        }

        /// <summary>Files waiting for this inspectorate; a new IN folder gets what the others sent before.</summary>
        public List<string> GetFileNames(string InspectorateCode, long inspectorate_Id)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "OUT"));
            var box = Box("IN", InspectorateCode, out var created);
            if (created == null) return Directory.GetFiles(box).Select(Path.GetFileName).ToList();
            foreach (var sent in Directory.GetDirectories(Path.Combine(Folder, "OUT")).Where(d => Path.GetFileName(d) != InspectorateCode).SelectMany(Directory.GetFiles))
                File.Copy(sent, Path.Combine(box, Path.GetFileName(sent)), true);
            return created;
        }

        public void PrepareFile(string fileName, string InspectorateCode, long inspectorate_Id) =>
            _file = new MemoryStream(File.ReadAllBytes(Path.Combine(Folder, "IN", InspectorateCode, fileName)));

        public byte[] DownloadPackageOfFile(long inspectorate_Id) => Next(_file);

        public bool DeleteDownloadedFile(string fileName, string InspectorateCode, long inspectorate_Id)
        {
            File.Delete(Path.Combine(Folder, "IN", InspectorateCode, fileName));
            return true;
        }
    }
}
