// Stand-in for Microsoft SQL Server, for the tests and the example only (no SQL Server can be had on these machines).
// Listens on 127.0.0.1 and speaks TDS 7.x to the unchanged System.Data.SqlClient: pre-login without encryption, login
// with any SQL login, SQL batches, RPC calls of sp_executesql and stored procedures, transaction requests, errors and
// row counts. Each statement is rewritten from T-SQL by TSql.cs and handed to SQLite (Mono.Data.Sqlite): one file
// <database>.db per database in the data folder, "master" implicit.
// Run: mono SqlServer.exe <port> <data folder>; tests call SqlServerStandIn.Start(port, folder) in their own process.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace IS.DaldeNia.Stubs.SqlServer
{
    /// <summary>SQL Server stand-in listening on 127.0.0.1.</summary>
    public sealed class SqlServerStandIn : IDisposable
    {
        internal static readonly bool Log = Environment.GetEnvironmentVariable("SQL_STANDIN_LOG") == "1";
        internal readonly string DataFolder;
        readonly TcpListener _listener;
        readonly List<Session> _sessions = new List<Session>();
        readonly Dictionary<string, Catalog> _catalogs = new Dictionary<string, Catalog>();
        int _spid = 50;

        static SqlServerStandIn() { Fn.Register(); }

        SqlServerStandIn(int port, string dataFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            Open(Path.Combine(DataFolder, "master.db")).Dispose();
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>Port listened on.</summary>
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>Starts listening on 127.0.0.1:<paramref name="port"/> (0: any free port) with the databases of <paramref name="dataFolder"/>.</summary>
        public static SqlServerStandIn Start(int port, string dataFolder)
        {
            var s = new SqlServerStandIn(port, dataFolder);
            s._listener.Start();
            new Thread(s.Accept) { IsBackground = true }.Start();
            return s;
        }

        public static void Main(string[] args)
        {
            if (args.Length != 2) { Console.Error.WriteLine("usage: mono SqlServer.exe <port> <data folder>"); Environment.Exit(2); }
            var s = Start(int.Parse(args[0], CultureInfo.InvariantCulture), args[1]);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + s.Port + ", databases in " + s.DataFolder);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Runs a T-SQL script through SqlClient as a deployment does: creates the connection string's database when it
        /// is missing, then sends the script's batches (separated by GO lines) one by one.
        /// </summary>
        public static void Deploy(string connectionString, string scriptFile)
        {
            var db = new SqlConnectionStringBuilder(connectionString).InitialCatalog.Replace("]", "]]");
            using (var c = new SqlConnection(new SqlConnectionStringBuilder(connectionString) { InitialCatalog = "master" }.ConnectionString))
            using (var cmd = new SqlCommand("IF DB_ID(N'" + db.Replace("'", "''") + "') IS NULL CREATE DATABASE [" + db + "]", c))
            {
                c.Open();
                cmd.ExecuteNonQuery();
            }
            using (var c = new SqlConnection(connectionString))
            {
                c.Open();
                foreach (var batch in Regex.Split(File.ReadAllText(scriptFile), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(b => b.Trim().Length > 0))
                    using (var cmd = new SqlCommand(batch, c)) cmd.ExecuteNonQuery();
            }
        }

        void Accept()
        {
            while (true)
            {
                TcpClient c;
                try { c = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                var s = new Session(this, c, Interlocked.Increment(ref _spid));
                lock (_sessions) _sessions.Add(s);
                new Thread(() => { s.Run(); lock (_sessions) _sessions.Remove(s); }) { IsBackground = true }.Start();
            }
        }

        /// <summary>Stops listening and closes every client connection.</summary>
        public void Stop()
        {
            _listener.Stop();
            lock (_sessions) _sessions.ForEach(s => s.Close());
        }

        public void Dispose() => Stop();

        internal string DbPath(string name) => Directory.GetFiles(DataFolder, "*.db")
            .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) ?? Path.Combine(DataFolder, name + ".db");

        /// <summary>
        /// The id is the file's position in creation-time order, starting at 1, not the id SQL
        /// Server assigns to the database.
        /// </summary>
        internal object DbId(string name) => File.Exists(DbPath(name)) ? (object)(Array.IndexOf(Directory.GetFiles(DataFolder, "*.db").OrderBy(File.GetCreationTimeUtc).ToArray(), DbPath(name)) + 1L) : null;

        internal static SqliteConnection Open(string path)
        {
            var c = new SqliteConnection("Data Source=" + path + ";Journal Mode=WAL;Synchronous=Normal");
            c.Open();
            using (var cmd = new SqliteCommand("PRAGMA foreign_keys=ON; PRAGMA busy_timeout=10000; CREATE TABLE IF NOT EXISTS __cols(tbl TEXT COLLATE NOCASE, col TEXT COLLATE NOCASE, type TEXT);"
                + " CREATE TABLE IF NOT EXISTS __routines(name TEXT PRIMARY KEY COLLATE NOCASE, sql TEXT);" + Session.DbtsTable, c)) cmd.ExecuteNonQuery();
            return c;
        }

        /// <summary>Catalog of the database at path, read from its side tables __cols and __routines once per schema change.</summary>
        internal Catalog CatalogOf(string path, SqliteConnection c)
        {
            lock (_catalogs) if (_catalogs.TryGetValue(path, out var known)) return known;
            var cat = new Catalog();
            using (var r = new SqliteCommand("SELECT tbl, col, type FROM __cols ORDER BY rowid", c).ExecuteReader())
                while (r.Read())
                {
                    if (!cat.Cols.TryGetValue(r.GetString(0), out var cols)) cat.Cols[r.GetString(0)] = cols = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    cols[r.GetString(1)] = r.IsDBNull(2) ? null : r.GetString(2);
                }
            using (var r = new SqliteCommand("SELECT sql FROM __routines", c).ExecuteReader())
                while (r.Read()) { var rt = TSql.ParseRoutine(TSql.Lex(r.GetString(0))); cat.Routines[rt.Name] = rt; }
            lock (_catalogs) _catalogs[path] = cat;
            return cat;
        }

        internal void Invalidate(string path) { lock (_catalogs) _catalogs.Remove(path); }
    }

    /// <summary>One client connection: TDS messages in, tokens out; statements run on the session's SQLite connection.</summary>
    internal sealed partial class Session
    {
        [ThreadStatic] public static Session Current;
        public readonly SqlServerStandIn Server;
        public string Db;
        public int TranCount;
        readonly int _spid;
        readonly TcpClient _client;
        readonly Stream _stream;
        readonly MemoryStream _out = new MemoryStream();
        SqliteConnection _conn;
        string _path, _loginDb;
        int _packetSize = 4096, _procDepth, _lastDone = -1;
        long _tranId;
        bool _noCount;

        /// <summary>Variables of a batch or procedure: declared T-SQL type and SQLite value.</summary>
        sealed class Frame
        {
            public readonly Dictionary<string, (string Type, object Value)> Vars = new Dictionary<string, (string, object)>(StringComparer.OrdinalIgnoreCase);
            public object Return;
        }

        public Session(SqlServerStandIn server, TcpClient client, int spid)
        {
            Server = server;
            _client = client;
            _client.NoDelay = true;
            _stream = client.GetStream();
            _spid = spid;
        }

        Catalog Cat => Server.CatalogOf(_path, _conn);

        public void Close()
        {
            try { _client.Close(); } catch (Exception) { }
        }

        #region Messages
        public void Run()
        {
            Current = this;
            try
            {
                for (var (type, status, data) = Read(); data != null; (type, status, data) = Read())
                {
                    if (type == 0x12)
                    {
                        // pre-login reply: VERSION 10.50.1600, ENCRYPTION = NOT_SUP (no TLS at all), INSTOPT ok, MARS off
                        Send(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 10, 50, 6, 64, 0, 0, 2, 0, 0 });
                        continue;
                    }
                    try
                    {
                        if ((status & 0x18) != 0 && _conn != null) Reset((status & 0x10) == 0);
                        if (type == 0x10) Login(data);
                        else if (type == 0x01) RunBatch(Encoding.Unicode.GetString(data, BitConverter.ToInt32(data, 0), data.Length - BitConverter.ToInt32(data, 0)), new Frame());
                        else if (type == 0x03) Rpc(data);
                        else if (type == 0x0E) TransMgr(data);
                        else if (type == 0x06) Done(0xFD, 0x20, 0, 0);
                        else throw new TSqlException(40000, "TDS message type " + type + " is not supported by the stand-in.");
                    }
                    catch (Exception e)
                    {
                        if (SqlServerStandIn.Log) Console.Error.WriteLine("stand-in error: " + e);
                        var m = Regex.Replace(e.Message, @"^SQLite error\s*", "").Replace('\n', ' ').Replace("\r", "");
                        // The error number is chosen from the SQLite message text (UNIQUE gives
                        // 2627, FOREIGN KEY 547, NOT NULL 515, no such table 208, no such column
                        // 207, syntax error 102, anything else 50000), where SQL Server reports
                        // its own number for each error.
                        int number = (e as TSqlException)?.Number ?? (m.Contains("UNIQUE") ? 2627 : m.Contains("FOREIGN KEY") ? 547 : m.Contains("NOT NULL") ? 515
                            : m.Contains("no such table") ? 208 : m.Contains("no such column") ? 207 : m.Contains("syntax error") ? 102 : 50000);
                        Error(number, m);
                        // Any error abandons the rest of the batch and any procedure being run.
                        // SQL Server ends only the failing statement for many errors, such as a
                        // constraint violation, and then goes on with the batch.
                        _procDepth = 0;
                        Done(0xFD, 0x02, 0, 0);
                    }
                    if (_lastDone < 0 || _out.Length != _lastDone + 12) Done(0xFD, 0, 0, 0);
                    var reply = _out.ToArray();
                    reply[_lastDone] &= 0xFE;
                    _out.SetLength(0);
                    _lastDone = -1;
                    Send(reply);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            finally
            {
                Close();
                _conn?.Dispose();
            }
        }

        /// <summary>Next message (its packets joined), or null data when the client is gone.</summary>
        (int Type, int Status, byte[] Data) Read()
        {
            var head = new byte[8];
            var ms = new MemoryStream();
            int status = -1;
            do
            {
                if (!Fill(head)) return (0, 0, null);
                status = status < 0 ? head[1] : status;
                var body = new byte[(head[2] << 8 | head[3]) - 8];
                if (!Fill(body)) return (0, 0, null);
                ms.Write(body, 0, body.Length);
            }
            while ((head[1] & 1) == 0);
            return (head[0], status, ms.ToArray());
        }

        bool Fill(byte[] b)
        {
            for (int n = 0, r; n < b.Length; n += r)
                if ((r = _stream.Read(b, n, b.Length - n)) == 0) return false;
            return true;
        }

        void Send(byte[] data)
        {
            int max = _packetSize - 8;
            for (int off = 0, id = 1; ; off += max, id++)
            {
                int n = Math.Min(max, data.Length - off);
                _stream.Write(new byte[] { 4, (byte)(off + n >= data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(_spid >> 8), (byte)_spid, (byte)id, 0 }, 0, 8);
                _stream.Write(data, off, n);
                if (off + n >= data.Length) break;
            }
        }

        void Login(byte[] p)
        {
            int version = BitConverter.ToInt32(p, 4);
            _packetSize = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(p, 8)));
            var db = Encoding.Unicode.GetString(p, BitConverter.ToUInt16(p, 68), BitConverter.ToUInt16(p, 70) * 2);
            Use(db.Length == 0 ? "master" : db, false);
            _loginDb = Db;
            EnvChange(1, Db, "master");
            EnvChange(7, new byte[] { 0x19, 0x04, 0xD0, 0x00, 0x00 }, new byte[0]);
            const string prog = "Microsoft SQL Server";
            B(0xAD);
            U16(10 + 2 * prog.Length);
            Bytes(new byte[] { 1, (byte)(version >> 24), (byte)(version >> 16), (byte)(version >> 8), (byte)version });
            BVar(prog);
            Bytes(new byte[] { 10, 50, 6, 64 });
            EnvChange(4, _packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            Done(0xFD, 0, 0, 0);
        }

        void Rpc(byte[] p)
        {
            for (var r = new TdsReader(p, BitConverter.ToInt32(p, 0)); r.Pos < p.Length; r.Pos++)
            {
                int len = r.U16();
                // A procedure sent by id is understood only for id 10 (sp_executesql); any other
                // id becomes an unknown name, while SQL Server also runs sp_prepare, sp_execute
                // and the other procedures it numbers.
                string name = len == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "sp_unsupported") : r.Str(len);
                r.U16();
                var args = new List<(string Name, string Type, object Value)>();
                while (r.Pos < p.Length && p[r.Pos] != 0x80 && p[r.Pos] != 0xFF)
                {
                    var pn = r.Str(r.U8());
                    // The parameter's status byte is skipped. Output parameters are therefore
                    // never sent back: the reply holds only the return status, where SQL Server
                    // adds a RETURNVALUE token for each output parameter.
                    r.U8();
                    var ti = r.TypeInfo();
                    args.Add((pn, ti.TSql, r.Value(ti)));
                }
                object ret = 0;
                _procDepth++;
                try
                {
                    int at = 0;
                    name = TSql.ObjName(TSql.Lex(name), ref at);
                    if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    {
                        var f = new Frame();
                        var decl = TSql.Lex(args.Count > 1 ? args[1].Value as string ?? "" : "");
                        foreach (var a in args.Skip(2))
                        {
                            int d = decl.FindIndex(k => k.K == TK.Var && string.Equals(k.S, a.Name, StringComparison.OrdinalIgnoreCase));
                            f.Vars[a.Name] = (d < 0 ? a.Type : TSql.Text(decl, d + 1, TSql.TopLevel(decl, d, decl.Count, ",")).Replace("OUTPUT", "").Trim(), a.Value);
                        }
                        RunBatch((string)args[0].Value, f);
                    }
                    else if (name.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase)) Reset(true);
                    else ret = CallProc(name, args);
                }
                finally { _procDepth--; }
                ReturnStatus(ret);
                Done(0xFE, 0, 0, 0);
            }
        }

        /// <summary>Transaction manager request: begin, commit or roll back (optionally beginning a new one).</summary>
        void TransMgr(byte[] p)
        {
            var r = new TdsReader(p, BitConverter.ToInt32(p, 0));
            int request = r.U16();
            if (request == 5) Begin();
            else if (request == 7 || request == 8)
            {
                if (request == 7) Commit(); else Rollback();
                r.Str(r.U8());
                if (r.Pos < p.Length && r.U8() == 1) Begin();
            }
            else throw new TSqlException(8510, "Distributed transactions are not supported by the stand-in.");
            Done(0xFD, 0, 0, 0);
        }

        void Reset(bool rollback)
        {
            if (rollback && TranCount > 0) { Lite("ROLLBACK"); TranCount = 0; }
            _noCount = false;
            // Only the open transaction, NOCOUNT and the current database are reset here; SQL
            // Server's connection reset clears more session state, such as temporary tables and
            // the other SET options.
            Use(_loginDb, false);
        }
        #endregion

        #region Tokens
        void B(int v) => _out.WriteByte((byte)v);
        void U16(int v) { B(v); B(v >> 8); }
        void Bytes(byte[] b) => _out.Write(b, 0, b.Length);
        void BVar(string s) { B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        /// <summary>DONE, DONEPROC (0xFE) or DONEINPROC (0xFF); the last one of a reply loses its MORE bit when sent.</summary>
        void Done(int token, int status, int cmd, long rows)
        {
            B(token);
            _lastDone = (int)_out.Length;
            U16(status | 1);
            U16(cmd);
            Bytes(BitConverter.GetBytes(rows));
        }

        void EnvChange(int type, string now, string old) => EnvChange(type, Encoding.Unicode.GetBytes(now), Encoding.Unicode.GetBytes(old), 2);

        void EnvChange(int type, byte[] now, byte[] old, int unit = 1)
        {
            B(0xE3);
            U16(3 + now.Length + old.Length);
            B(type);
            B(now.Length / unit);
            Bytes(now);
            B(old.Length / unit);
            Bytes(old);
        }

        void Error(int number, string message)
        {
            B(0xAA);
            U16(32 + 2 * message.Length);
            Bytes(BitConverter.GetBytes(number));
            // Severity is always 16 and state always 1, and the server name is fixed below, where
            // SQL Server sends the severity and state of the actual error.
            B(1);
            B(16);
            U16(message.Length);
            Bytes(Encoding.Unicode.GetBytes(message));
            BVar("localhost");
            B(0);
            Bytes(BitConverter.GetBytes(1));
        }

        void ReturnStatus(object v)
        {
            B(0x79);
            Bytes(BitConverter.GetBytes(Convert.ToInt32(v ?? 0, CultureInfo.InvariantCulture)));
        }

        void DoneFor(string head, long n)
        {
            int cmd = Array.IndexOf(new[] { "SELECT", "", "INSERT", "DELETE", "UPDATE" }, head.ToUpperInvariant());
            cmd = cmd < 0 || cmd == 1 ? 0 : 0xC1 + cmd;
            Done(_procDepth > 0 ? 0xFF : 0xFD, cmd != 0 && !_noCount ? 0x10 : 0, cmd, cmd != 0 ? n : 0);
        }
        #endregion

        #region Statements
        void RunBatch(string sql, Frame f)
        {
            if (SqlServerStandIn.Log) Console.Error.WriteLine("batch> " + sql);
            foreach (var s in TSql.Parse(TSql.Lex(sql)))
                if (!Run(s, f)) break;
        }

        /// <summary>Runs one statement; false after RETURN.</summary>
        bool Run(Stmt s, Frame f)
        {
            var t = s.T;
            switch (s.Kind)
            {
                case "block": return s.Body.All(x => Run(x, f));
                case "if": return (Convert.ToInt64(Scalar(TSql.Lex("CASE WHEN").Concat(t.Skip(1)).Concat(TSql.Lex("THEN 1 ELSE 0 END")), f)) == 1 ? s.Then : s.Else) is Stmt b ? Run(b, f) : true;
                case "declare":
                    foreach (var (a, e) in TSql.Split(t, 1, t.Count))
                    {
                        int ty = t[a + 1].Is("AS") ? a + 2 : a + 1, eq = TSql.TopLevel(t, ty, e, "=");
                        if (t[ty].Is("TABLE")) throw new TSqlException(102, "Table variables are not supported by the stand-in.");
                        f.Vars[t[a].S] = (TSql.Text(t, ty, eq), eq == e ? null : Scalar(t.Skip(eq + 1).Take(e - eq - 1), f));
                    }
                    return true;
                case "set":
                    if (t[1].K == TK.Var)
                    {
                        if (!f.Vars.TryGetValue(t[1].S, out var v)) throw new TSqlException(137, "Must declare the scalar variable \"" + t[1].S + "\".");
                        var expr = t.Skip(3);
                        if (t[2].S.Length == 2) expr = new[] { t[1], new Tok(TK.Op, t[2].S.Substring(0, 1)), new Tok(TK.Op, "(") }.Concat(expr).Concat(new[] { new Tok(TK.Op, ")") });
                        f.Vars[t[1].S] = (v.Type, Scalar(expr, f));
                    }
                    else if (t[1].Is("NOCOUNT")) _noCount = t[2].Is("ON");
                    // A SET option other than NOCOUNT is accepted and has no effect, while SQL
                    // Server applies options such as XACT_ABORT or ANSI_NULLS.
                    return true;
                case "exec": Exec(t, f); return true;
                case "use": int i = 1; Use(TSql.ObjName(t, ref i), true); return true;
                case "begin": Begin(); return true;
                case "commit": Commit(); return true;
                case "rollback": Rollback(); return true;
                case "return": f.Return = t.Count > 1 ? Scalar(t.Skip(1), f) : 0; return false;
                case "noop": return true;
                default: Sql(t, f); return true;
            }
        }

        object Scalar(IEnumerable<Tok> expr, Frame f) => Query(new[] { new Tok(TK.Word, "SELECT") }.Concat(expr).ToList(), f, out _, out _).FirstOrDefault()?[0];

        Ctx NewCtx(Frame f) => new Ctx(this, Cat, v => f.Vars.TryGetValue(v, out var x) ? x.Type : null);

        /// <summary>SQLite command of a rewritten statement, with the frame's variables its tokens use bound as parameters.</summary>
        SqliteCommand Command(List<Tok> t, Frame f, out Ctx ctx)
        {
            ctx = NewCtx(f);
            var sql = TSql.ToSqlite(t, ctx);
            if (SqlServerStandIn.Log) Console.Error.WriteLine("sqlite> " + sql);
            var cmd = new SqliteCommand(sql, _conn);
            foreach (var name in t.Where(k => k.K == TK.Var && !k.S.StartsWith("@@")).Select(k => k.S).Distinct(StringComparer.OrdinalIgnoreCase))
                cmd.Parameters.Add(new SqliteParameter(name, (f.Vars.TryGetValue(name, out var v) ? RowVersionParam(v.Type, v.Value) : throw new TSqlException(137, "Must declare the scalar variable \"" + name + "\".")) ?? DBNull.Value));
            return cmd;
        }

        /// <summary>Rows of a query, with the TDS types of its columns: declared type, else inferred from the T-SQL, else from the values.</summary>
        List<object[]> Query(List<Tok> t, Frame f, out List<ColType> types, out List<string> names)
        {
            t = TSql.Expand(t, Cat);
            var rows = new List<object[]>();
            using (var cmd = Command(t, f, out var ctx))
            using (var r = cmd.ExecuteReader())
            {
                int n = r.FieldCount;
                while (r.Read()) rows.Add(Enumerable.Range(0, n).Select(i => r.IsDBNull(i) ? null : RowVersionValue(r, i)).ToArray());
                var all = Enumerable.Range(0, n).Select(r.GetName).ToList();
                names = all.Select(x => x.Contains("(") ? "" : x).ToList();
                types = Enumerable.Range(0, n).Select(i => ColType.Parse(r.GetDataTypeName(i)) ?? ColType.Parse(ctx.ColumnType(t, i, all[i], n))
                    ?? ColType.Of(rows.Select(x => x[i]).FirstOrDefault(x => x != null))).ToList();
            }
            return rows;
        }

        int Lite(string sql, params object[] args)
        {
            if (SqlServerStandIn.Log) Console.Error.WriteLine("sqlite> " + sql);
            using (var cmd = new SqliteCommand(sql, _conn))
            {
                for (int i = 0; i < args.Length; i++) cmd.Parameters.Add(new SqliteParameter("@" + i, args[i]));
                return cmd.ExecuteNonQuery();
            }
        }

        void Sql(List<Tok> t, Frame f)
        {
            string head = t[0].S.ToUpperInvariant();
            if (head == "CREATE" || head == "ALTER" || head == "DROP")
            {
                Ddl(t, f, head);
                Server.Invalidate(_path);
                DoneFor("", 0);
            }
            else if (head == "BACKUP") Backup(t);
            else if (head == "MERGE") Merge(t, f);
            else if (head == "DBCC") CheckIdent(t);
            else if (head == "SELECT" && t.Count > 2 && t[1].K == TK.Var && t[2].Op("="))
            {
                // SELECT @a = x, @b = y FROM ...: the last row's values go to the variables
                int end = TSql.TopLevel(t, 1, t.Count, "FROM");
                var items = TSql.Split(t, 1, end);
                var q = new List<Tok> { t[0] };
                foreach (var (a, b) in items) q.AddRange((q.Count > 1 ? TSql.Lex(",") : new List<Tok>()).Concat(t.Skip(a + 2).Take(b - a - 2)));
                var rows = Query(q.Concat(t.Skip(end)).ToList(), f, out _, out _);
                foreach (var row in rows)
                    for (int i = 0; i < items.Count; i++) f.Vars[t[items[i].A].S] = (f.Vars.TryGetValue(t[items[i].A].S, out var v) ? v.Type : null, row[i]);
                DoneFor("SELECT", rows.Count);
            }
            else if (head == "SELECT" || head == "WITH" && !t.Any(k => k.Is("INSERT") || k.Is("UPDATE") || k.Is("DELETE")))
            {
                var rows = Query(t, f, out var types, out var names);
                B(0x81);
                U16(types.Count);
                for (int i = 0; i < types.Count; i++)
                {
                    Bytes(new byte[] { 0, 0, 0, 0, 1, 0 });
                    Bytes(types[i].Info);
                    BVar(names[i]);
                }
                foreach (var row in rows)
                {
                    B(0xD1);
                    for (int i = 0; i < types.Count; i++) types[i].Write(_out, row[i]);
                }
                DoneFor("SELECT", rows.Count);
            }
            else
                using (var cmd = Command(TSql.Expand(t, Cat), f, out _))
                    DoneFor(head, cmd.ExecuteNonQuery());
        }

        /// <summary>CREATE DATABASE, CREATE TABLE, CREATE/ALTER VIEW, PROCEDURE and FUNCTION, and DROP of these.</summary>
        void Ddl(List<Tok> t, Frame f, string head)
        {
            // ALTER DATABASE is accepted and changes nothing, unlike SQL Server, which applies the
            // requested settings.
            int i = t[1].Is("OR") ? 3 : 1;
            string what = t[i++].S.ToUpperInvariant();
            bool ifExists = i + 1 < t.Count && t[i].Is("IF") && t[i + 1].Is("EXISTS"), replace = head == "ALTER" || t[1].Is("OR");
            int start = i += ifExists ? 2 : 0;
            var name = TSql.ObjName(t, ref i);
            if (what == "PROC") what = "PROCEDURE";
            if (head == "DROP" && (what == "TABLE" || what == "VIEW" || what == "PROCEDURE" || what == "FUNCTION"))
                foreach (var (a, _) in TSql.Split(t, start, t.Count))
                {
                    int j = a;
                    var n = TSql.ObjName(t, ref j);
                    bool table = what == "TABLE" || what == "VIEW";
                    if (Lite(table ? "DELETE FROM __cols WHERE tbl = @0" : "DELETE FROM __routines WHERE name = @0", n) == 0 && !ifExists)
                        throw new TSqlException(3701, "Cannot drop the " + what.ToLowerInvariant() + " '" + n + "', because it does not exist or you do not have permission.");
                    if (table) Lite("DROP " + what + " IF EXISTS [" + n + "]");
                }
            else if (what == "DATABASE" && head == "CREATE")
            {
                if (File.Exists(Server.DbPath(name))) throw new TSqlException(1801, "Database '" + name + "' already exists. Choose a different database name.");
                SqlServerStandIn.Open(Server.DbPath(name)).Dispose();
            }
            else if (what == "TABLE" && head == "CREATE")
            {
                var cols = new List<(string Col, string Type)>();
                Lite(RowVersionDefault(TSql.CreateTable(t, NewCtx(f), name, i, cols)));
                cols.ForEach(c => Lite("INSERT INTO __cols VALUES (@0, @1, @2)", name, c.Col, c.Type));
                RowVersionTriggers(name, cols);
            }
            else if (what == "VIEW" && head != "DROP")
            {
                var body = TSql.Expand(t.Skip(TSql.TopLevel(t, i, t.Count, "AS") + 1).ToList(), Cat);
                if (replace) { Lite("DROP VIEW IF EXISTS [" + name + "]"); Lite("DELETE FROM __cols WHERE tbl = @0", name); }
                var ctx = NewCtx(f);
                Lite("CREATE VIEW [" + name + "] AS " + TSql.ToSqlite(body, ctx));
                var viewCols = new List<string>();
                using (var r = new SqliteCommand("SELECT * FROM [" + name + "] LIMIT 0", _conn).ExecuteReader())
                    for (int c = 0; c < r.FieldCount; c++)
                    {
                        viewCols.Add(r.GetName(c));
                        Lite("INSERT INTO __cols VALUES (@0, @1, @2)", name, r.GetName(c), ColType.Parse(r.GetDataTypeName(c)) != null ? r.GetDataTypeName(c) : ctx.ColumnType(body, c, r.GetName(c), r.FieldCount));
                    }
                UpdatableView(name, body, viewCols);
            }
            else if ((what == "PROCEDURE" || what == "FUNCTION") && head != "DROP")
            {
                var routine = TSql.ParseRoutine(t);
                if (!replace && Cat.Routines.ContainsKey(routine.Name)) throw new TSqlException(2714, "There is already an object named '" + routine.Name + "' in the database.");
                Lite("INSERT OR REPLACE INTO __routines VALUES (@0, @1)", routine.Name, string.Join(" ", t));
            }
            else if (head == "ALTER" && (what == "TABLE" || what == "INDEX")) AlterTable(t, what, i);
            else if (head == "CREATE" && what == "TRIGGER") CreateTrigger(t, f, name, i);
            else if (!(head == "ALTER" && what == "DATABASE"))
                throw new TSqlException(102, "'" + head + " " + what + "' is not supported by the stand-in.");
        }

        /// <summary>BACKUP DATABASE [db] TO DISK = N'file' ...: a consistent copy of the database file (VACUUM INTO).</summary>
        void Backup(List<Tok> t)
        {
            int i = 2;
            var db = TSql.ObjName(t, ref i);
            var file = Path.GetFullPath(t.First(k => k.K == TK.Str || k.K == TK.NStr).S.Replace('\\', '/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // An existing backup file is always replaced, and the file is a SQLite database rather
            // than a SQL Server backup set. SQL Server appends to an existing file by default and
            // writes a format that RESTORE reads.
            File.Delete(file);
            using (var c = SqlServerStandIn.Open(Server.DbPath(db)))
            using (var cmd = new SqliteCommand("VACUUM INTO @0", c)) { cmd.Parameters.Add(new SqliteParameter("@0", file)); cmd.ExecuteNonQuery(); }
            DoneFor("", 0);
        }

        /// <summary>EXEC [@rc =] proc [@p =] value, ...</summary>
        void Exec(List<Tok> t, Frame f)
        {
            int i = 1;
            string rc = t[i].K == TK.Var && t[i + 1].Op("=") ? t[i].S : null;
            i += rc != null ? 2 : 0;
            var name = TSql.ObjName(t, ref i);
            var items = TSql.Split(t, i, t.Count).Select(x => (Named: x.B - x.A > 2 && t[x.A].K == TK.Var && t[x.A + 1].Op("="), x.A, B: x.B - (t[x.B - 1].Is("OUTPUT") || t[x.B - 1].Is("OUT") ? 1 : 0))).ToList();
            var select = items.SelectMany((x, j) => (j > 0 ? TSql.Lex(",") : new List<Tok>()).Concat(t.Skip(x.Named ? x.A + 2 : x.A).Take(x.B - (x.Named ? x.A + 2 : x.A))));
            var values = items.Count == 0 ? new object[0] : Query(new[] { new Tok(TK.Word, "SELECT") }.Concat(select).ToList(), f, out _, out _)[0];
            var ret = CallProc(name, items.Select((x, j) => (x.Named ? t[x.A].S : null, (string)null, values[j])).ToList());
            if (rc != null) f.Vars[rc] = ("int", ret);
            if (_procDepth == 0) { ReturnStatus(ret); Done(0xFE, 0, 0, 0); }
        }

        object CallProc(string name, List<(string Name, string Type, object Value)> args)
        {
            if (!Cat.Routines.TryGetValue(name, out var r) || r.Kind != "P") throw new TSqlException(2812, "Could not find stored procedure '" + name + "'.");
            var f = new Frame();
            for (int i = 0; i < r.Params.Count; i++)
            {
                var p = r.Params[i];
                int k = args.FindIndex(a => string.Equals(a.Name, p.Name, StringComparison.OrdinalIgnoreCase));
                k = k < 0 && i < args.Count && args[i].Name == null ? i : k;
                if (k < 0 && p.Default == null) throw new TSqlException(201, "Procedure or function '" + name + "' expects parameter '" + p.Name + "', which was not supplied.");
                f.Vars[p.Name] = (p.Type, k >= 0 ? args[k].Value : Scalar(p.Default, f));
            }
            r.Parsed = r.Parsed ?? TSql.Parse(r.Body);
            _procDepth++;
            try { r.Parsed.All(s => Run(s, f)); }
            finally { _procDepth--; }
            return f.Return ?? 0;
        }
        #endregion

        #region Databases and transactions
        void Use(string db, bool env)
        {
            var path = Server.DbPath(db);
            if (!File.Exists(path)) throw new TSqlException(env ? 911 : 4060, env ? "Database '" + db + "' does not exist. Make sure that the name is entered correctly."
                : "Cannot open database \"" + db + "\" requested by the login. The login failed.");
            if (path != _path)
            {
                // SQL Server allows USE inside a transaction; here it is refused because each
                // database is a separate SQLite connection.
                if (TranCount > 0) throw new TSqlException(3902, "USE inside a transaction is not supported by the stand-in.");
                _conn?.Dispose();
                _conn = SqlServerStandIn.Open(path);
                _path = path;
            }
            var old = Db;
            Db = Path.GetFileNameWithoutExtension(path);
            if (env) { EnvChange(1, Db, old); DoneFor("", 0); }
        }

        byte[] TranId => BitConverter.GetBytes(_spid * 1000000L + _tranId);

        void Begin()
        {
            if (TranCount++ > 0) return;
            // The transaction takes SQLite's write lock on the whole database file at once, so
            // another session's BEGIN or write waits up to the 10-second busy timeout. SQL Server
            // locks only the rows and pages touched.
            Lite("BEGIN IMMEDIATE");
            _tranId++;
            EnvChange(8, TranId, new byte[0]);
        }

        void Commit()
        {
            if (TranCount == 0) throw new TSqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--TranCount > 0) return;
            Lite("COMMIT");
            EnvChange(9, new byte[0], TranId);
        }

        void Rollback()
        {
            if (TranCount == 0) throw new TSqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            TranCount = 0;
            Lite("ROLLBACK");
            EnvChange(10, new byte[0], TranId);
        }
        #endregion
    }
}
