// Part of the SQL Server stand-in (see SqlServerStandIn.cs): what the sync client needs beyond plain statements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace IS.DaldeNia.Stubs.SqlServer
{
    /// <summary>
    /// What the sync client needs beyond plain statements: rowversion columns (one counter per database, __dbts, that
    /// grows with each written row; kept as integers and sent as binary(8)), MERGE, ALTER TABLE ... ADD,
    /// ALTER INDEX ... REBUILD, DBCC CHECKIDENT ... RESEED, updatable views and AFTER triggers.
    /// </summary>
    internal sealed partial class Session
    {
        internal const string DbtsTable = " CREATE TABLE IF NOT EXISTS __dbts(v INTEGER); INSERT INTO __dbts SELECT 2000 WHERE NOT EXISTS (SELECT 1 FROM __dbts);";

        static bool IsRowVersion(string type) => Regex.IsMatch(type ?? "", @"^(rowversion|timestamp)$", RegexOptions.IgnoreCase);

        /// <summary>A binary(8) value compared with rowversions is bound as the integer it stands for.</summary>
        static object RowVersionParam(string type, object value) =>
            value is byte[] b && b.Length == 8 && (IsRowVersion(type) || Regex.IsMatch(type ?? "", @"^(var)?binary\(8\)$", RegexOptions.IgnoreCase))
                ? b.Aggregate(0L, (v, x) => v << 8 | x) : value;

        /// <summary>A binary(8) column holds such an integer and is read back as it (sent as binary(8)).</summary>
        static object RowVersionValue(System.Data.IDataRecord r, int i) => Regex.IsMatch(r.GetDataTypeName(i) ?? "", @"^binary\(8\)$", RegexOptions.IgnoreCase) ? r.GetInt64(i) : r.GetValue(i);

        /// <summary>A rowversion column of a new table defaults to 0 until its trigger stamps the row.</summary>
        static string RowVersionDefault(string createTable) => Regex.Replace(createTable, @"(\] (rowversion|timestamp))\b", "$1 DEFAULT 0", RegexOptions.IgnoreCase);

        /// <summary>Triggers stamping the rowversion column of table with the next value of __dbts on each insert and update.</summary>
        void RowVersionTriggers(string table, List<(string Col, string Type)> cols)
        {
            var col = cols.FirstOrDefault(c => IsRowVersion(c.Type)).Col;
            if (col == null) return;
            foreach (var ev in new[] { "INSERT", "UPDATE" })
                Lite("CREATE TRIGGER [__rv_" + table + "_" + ev + "] AFTER " + ev + " ON [" + table + "] BEGIN UPDATE __dbts SET v = v + 1; UPDATE [" + table
                     + "] SET [" + col + "] = (SELECT v FROM __dbts) WHERE rowid = NEW.rowid; END");
            Lite("UPDATE [" + table + "] SET [" + col + "] = NULL");
        }

        /// <summary>
        /// A view reading one table (no join, grouping or union) takes inserts and updates of its columns, as in SQL Server:
        /// INSTEAD OF triggers hand them to the table (rows found by Id; rowversion columns left to the table).
        /// </summary>
        void UpdatableView(string view, List<Tok> body, List<string> viewCols)
        {
            int from = TSql.TopLevel(body, 0, body.Count, "FROM") + 1, i = from;
            if (from >= body.Count || body.Any(k => k.Is("JOIN") || k.Is("GROUP") || k.Is("UNION") || k.Is("DISTINCT")) || body.Skip(from).Any(k => k.Op(","))) return;
            var table = TSql.ObjName(body, ref i);
            if (!Cat.Cols.TryGetValue(table, out var tableCols) || !viewCols.Contains("Id", StringComparer.OrdinalIgnoreCase)) return;
            var cols = viewCols.Where(c => tableCols.TryGetValue(c, out var type) && !IsRowVersion(type)).Select(c => "[" + c + "]").ToList();
            Lite("CREATE TRIGGER [__vw_" + view + "_INSERT] INSTEAD OF INSERT ON [" + view + "] BEGIN INSERT INTO [" + table + "] (" + string.Join(", ", cols)
                 + ") VALUES (" + string.Join(", ", cols.Select(c => "NEW." + c)) + "); END");
            Lite("CREATE TRIGGER [__vw_" + view + "_UPDATE] INSTEAD OF UPDATE ON [" + view + "] BEGIN UPDATE [" + table + "] SET "
                 + string.Join(", ", cols.Select(c => c + " = NEW." + c)) + " WHERE [Id] = OLD.[Id]; END");
        }

        /// <summary>
        /// CREATE TRIGGER name ON table AFTER|FOR INSERT, UPDATE, DELETE AS statements: one SQLite row trigger per event,
        /// the pseudo tables inserted and deleted standing for the row (NEW, OLD).
        /// </summary>
        void CreateTrigger(List<Tok> t, Frame f, string name, int i)
        {
            i++;
            var table = TSql.ObjName(t, ref i);
            int asAt = TSql.TopLevel(t, i, t.Count, "AS");
            var body = new List<Tok>();
            foreach (var k in t.Skip(asAt + 1))
                if (k.Is("inserted") || k.Is("deleted"))
                    body.AddRange(TSql.Lex("(SELECT " + string.Join(", ", Cat.Cols[table].Keys.Select(c => (k.Is("deleted") ? "OLD" : "NEW") + ".[" + c + "] AS [" + c + "]")) + ")"));
                else body.Add(k);
            IEnumerable<Stmt> Flat(Stmt s) => s.Kind == "block" ? s.Body.SelectMany(Flat) : new[] { s };
            var sql = TSql.Parse(body).SelectMany(Flat).Select(s => TSql.ToSqlite(TSql.Expand(s.T, Cat), NewCtx(f)) + "; ");
            foreach (var ev in t.Skip(i).Take(asAt - i).Where(k => k.Is("INSERT") || k.Is("UPDATE") || k.Is("DELETE")))
                Lite("CREATE TRIGGER [" + name + "_" + ev.S + "] AFTER " + ev.S + " ON [" + table + "] BEGIN " + string.Concat(sql) + "END");
        }

        /// <summary>ALTER TABLE t ADD column type [NULL | NOT NULL], ...; ALTER INDEX ALL ON t REBUILD.</summary>
        void AlterTable(List<Tok> t, string what, int i)
        {
            if (what == "INDEX")
            {
                i++;
                Lite("REINDEX [" + TSql.ObjName(t, ref i) + "]");
                return;
            }
            i = 2;
            var table = TSql.ObjName(t, ref i);
            var cols = new List<(string Col, string Type)>();
            foreach (var (a, b) in TSql.Split(t, i + 1, t.Count))
            {
                int e = t.FindIndex(a + 1, x => x.Is("NULL") || x.Is("NOT") || x.Is("DEFAULT")) is int n && n >= 0 && n < b ? n : b;
                var type = TSql.Text(t, a + 1, e).ToLowerInvariant();
                Lite("ALTER TABLE [" + table + "] ADD COLUMN [" + t[a].S + "] " + Regex.Replace(type, @"\(\s*max\s*\)", ""));
                Lite("INSERT INTO __cols VALUES (@0, @1, @2)", table, t[a].S, type);
                cols.Add((t[a].S, type));
            }
            RowVersionTriggers(table, cols);
        }

        /// <summary>
        /// MERGE target [AS] o USING (source) [AS] n ON cond WHEN MATCHED THEN UPDATE SET ... WHEN NOT MATCHED THEN INSERT (...) VALUES (...):
        /// an UPDATE ... FROM of the matched rows, then an INSERT ... SELECT of the others.
        /// </summary>
        void Merge(List<Tok> t, Frame f)
        {
            int at(string w, int from) => TSql.TopLevel(t, from, t.Count, w);
            int i = 1, usingAt = at("USING", 1), on = at("ON", usingAt), matched = at("WHEN", on), notMatched = at("WHEN", matched + 1);
            TSql.ObjName(t, ref i);
            var target = t.GetRange(1, i - 1);
            var alias = t[usingAt - 1];
            var source = t.GetRange(usingAt + 1, on - usingAt - 1);
            var cond = t.GetRange(on + 1, matched - on - 1);
            var set = t.GetRange(at("SET", matched) + 1, notMatched - at("SET", matched) - 1);
            for (int k = set.Count - 3; k >= 0; k--)
                if (set[k].S == alias.S && set[k + 1].Op(".") && (k == 0 || set[k - 1].Op(","))) set.RemoveRange(k, 2);
            int ins = at("INSERT", notMatched), values = at("VALUES", ins), end = t.FindIndex(values, x => x.Op(";")) is int s && s >= 0 ? s : t.Count;
            List<Tok> L(string x) => TSql.Lex(x);
            long n = 0;
            foreach (var q in new[]
            {
                L("UPDATE").Concat(target).Concat(L("AS")).Append(alias).Concat(L("SET")).Concat(set).Concat(L("FROM")).Concat(source).Concat(L("WHERE")).Concat(cond).ToList(),
                L("INSERT INTO").Concat(target).Concat(t.GetRange(ins + 1, values - ins - 1)).Concat(L("SELECT")).Concat(t.GetRange(values + 2, end - values - 3))
                    .Concat(L("FROM")).Concat(source).Concat(L("WHERE NOT EXISTS (SELECT 1 FROM")).Concat(target).Concat(L("AS")).Append(alias).Concat(L("WHERE"))
                    .Concat(cond).Concat(L(")")).ToList()
            })
                using (var cmd = Command(TSql.Expand(q, Cat), f, out _)) n += cmd.ExecuteNonQuery();
            DoneFor("INSERT", n);
        }

        /// <summary>DBCC CHECKIDENT ('table', RESEED): an identity behind the table's greatest key continues after it.</summary>
        void CheckIdent(List<Tok> t)
        {
            int i = 0;
            var name = TSql.ObjName(TSql.Lex(t.First(x => x.K == TK.Str || x.K == TK.NStr).S), ref i);
            Lite("UPDATE sqlite_sequence SET seq = max(seq, (SELECT ifnull(max(rowid), 0) FROM [" + name + "])) WHERE name = @0", name);
            DoneFor("", 0);
        }
    }
}
