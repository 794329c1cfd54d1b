// Stand-in for SQL Server Management Objects (SMO): the NuGet package restores, but its Microsoft.Data.SqlClient
// cannot run under Mono (ServerConnection fails on a Windows-only call). Only the members USMTLoader calls, written from that caller:
// Backup.SqlBackup sends the BACKUP DATABASE statement through System.Data.SqlClient.
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Common
{
    /// <summary>
    /// Подключение к серверу по SQL-логину
    /// </summary>
    public class ServerConnection
    {
        public ServerConnection(string serverInstance, string login, string password)
        {
            ServerInstance = serverInstance;
            Login = login;
            Password = password;
        }

        public string ServerInstance { get; }

        public string Login { get; }

        public string Password { get; }

        internal object ExecuteScalar(string sql, params SqlParameter[] parameters)
        {
            var builder = new SqlConnectionStringBuilder { DataSource = ServerInstance, UserID = Login, Password = Password };
            using (var connection = new SqlConnection(builder.ConnectionString))
            using (var command = new SqlCommand(sql, connection) { CommandTimeout = 0 })
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    public enum BackupActionType { Database }

    public enum DeviceType { File }

    public enum BackupTruncateLogType { TruncateOnly }

    /// <summary>
    /// Сервер SQL Server
    /// </summary>
    public class Server
    {
        public Server(ServerConnection serverConnection)
        {
            ConnectionContext = serverConnection;
            Databases = new DatabaseCollection(this);
            JobServer = new Agent.JobServer();
        }

        internal ServerConnection ConnectionContext { get; }

        public DatabaseCollection Databases { get; }

        public Agent.JobServer JobServer { get; }
    }

    /// <summary>
    /// Базы данных сервера
    /// </summary>
    public class DatabaseCollection
    {
        private readonly Server _server;

        internal DatabaseCollection(Server server)
        {
            _server = server;
        }

        /// <summary>
        /// База данных по имени; null, если на сервере её нет
        /// </summary>
        public Database this[string name]
        {
            get
            {
                var id = _server.ConnectionContext.ExecuteScalar("SELECT DB_ID(@name)", new SqlParameter("name", name));
                return id == null || id is System.DBNull ? null : new Database();
            }
        }
    }

    /// <summary>
    /// Database has no members in this stub, unlike SMO's Database, which exposes the database's
    /// name and properties.
    /// </summary>
    public class Database
    {
    }

    /// <summary>
    /// Устройство резервного копирования
    /// </summary>
    public class BackupDeviceItem
    {
        public BackupDeviceItem(string name, DeviceType deviceType)
        {
            Name = name;
            DeviceType = deviceType;
        }

        public string Name { get; }

        public DeviceType DeviceType { get; }
    }

    /// <summary>
    /// Полное резервное копирование базы данных на диск сервера
    /// </summary>
    public class Backup
    {
        public BackupActionType Action { get; set; }
        public string BackupSetDescription { get; set; }
        public string BackupSetName { get; set; }
        public string Database { get; set; }
        public bool Initialize { get; set; }
        public bool Checksum { get; set; }
        public bool ContinueAfterError { get; set; }
        public bool Incremental { get; set; }
        public int RetainDays { get; set; } = -1;
        /// <summary>
        /// Усечение журнала: действует только при копировании журнала, для BACKUP DATABASE не используется
        /// </summary>
        public BackupTruncateLogType LogTruncation { get; set; }
        public bool FormatMedia { get; set; }
        public List<BackupDeviceItem> Devices { get; } = new List<BackupDeviceItem>();

        public void SqlBackup(Server srv)
        {
            var options = new List<string>();
            if (Incremental) options.Add("DIFFERENTIAL");
            options.Add(Initialize ? "INIT" : "NOINIT");
            options.Add(FormatMedia ? "FORMAT" : "NOFORMAT");
            options.Add(Checksum ? "CHECKSUM" : "NO_CHECKSUM");
            options.Add(ContinueAfterError ? "CONTINUE_AFTER_ERROR" : "STOP_ON_ERROR");
            if (RetainDays >= 0) options.Add("RETAINDAYS = " + RetainDays);
            if (BackupSetName != null) options.Add("NAME = " + Literal(BackupSetName));
            if (BackupSetDescription != null) options.Add("DESCRIPTION = " + Literal(BackupSetDescription));

            var sql = string.Format("BACKUP DATABASE [{0}] TO {1} WITH {2}",
                Database.Replace("]", "]]"),
                string.Join(", ", Devices.Select(d => "DISK = " + Literal(d.Name))),
                string.Join(", ", options));
            srv.ConnectionContext.ExecuteScalar(sql);
        }

        private static string Literal(string value)
        {
            return "N'" + value.Replace("'", "''") + "'";
        }
    }
}

namespace Microsoft.SqlServer.Management.Smo.Agent
{
    /// <summary>
    /// Агент SQL Server
    /// </summary>
    public class JobServer
    {
    }
}
