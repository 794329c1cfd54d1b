// Part of the SQL Server stand-in (see SqlServerStandIn.cs): the T-SQL side. Splits batches into statements, rewrites
// the T-SQL shapes that the project and EF6's SQL Server provider send into SQLite, infers the T-SQL type of result
// columns and registers the T-SQL functions SQLite lacks. A pragmatic token rewriter, not a SQL parser.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace IS.DaldeNia.Stubs.SqlServer
{
    internal enum TK { Word, Name, Str, NStr, Num, Hex, Var, Op }

    internal sealed class Tok
    {
        public readonly TK K;
        public readonly string S;
        public Tok(TK k, string s) { K = k; S = s; }
        public bool Is(string w) => K == TK.Word && string.Equals(S, w, StringComparison.OrdinalIgnoreCase);
        public bool Op(string o) => K == TK.Op && S == o;
        public bool IsName => K == TK.Word || K == TK.Name;

        /// <summary>T-SQL text of the token.</summary>
        public override string ToString() => K == TK.Name ? "[" + S.Replace("]", "]]") + "]" : K == TK.Str || K == TK.NStr ? (K == TK.NStr ? "N'" : "'") + S.Replace("'", "''") + "'" : S;

        /// <summary>SQLite text of the token.</summary>
        public string Sqlite => K == TK.NStr ? ToString().Substring(1) : K == TK.Hex ? "X'" + (S.Length % 2 == 1 ? "0" : "") + S.Substring(2) + "'" : K == TK.Word && S[0] == '#' ? "[" + S + "]" : ToString();
    }

    /// <summary>Statement of a batch; BEGIN...END blocks and IF carry their inner statements.</summary>
    internal sealed class Stmt
    {
        public string Kind;
        public List<Tok> T;
        public List<Stmt> Body;
        public Stmt Then, Else;
    }

    /// <summary>Stored procedure (P), scalar function (F) or inline table function (T), expanded when called.</summary>
    internal sealed class Routine
    {
        public string Name, Kind, Returns;
        public readonly List<(string Name, string Type, List<Tok> Default)> Params = new List<(string, string, List<Tok>)>();
        public List<Tok> Body;
        public List<Stmt> Parsed;
    }

    /// <summary>Declared T-SQL types of the columns of tables and views, and the routines, of one database.</summary>
    internal sealed class Catalog
    {
        public readonly Dictionary<string, Dictionary<string, string>> Cols = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, Routine> Routines = new Dictionary<string, Routine>(StringComparer.OrdinalIgnoreCase);
    }

    internal sealed class TSqlException : Exception
    {
        public readonly int Number;
        public TSqlException(int number, string message) : base(message) { Number = number; }
    }

    internal static partial class TSql
    {
        public static HashSet<string> Set(string s) => new HashSet<string>(s.Split(' '), StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<string> Starts = Set("SELECT INSERT UPDATE DELETE DECLARE SET IF ELSE BEGIN END COMMIT ROLLBACK EXEC EXECUTE PRINT RETURN USE CREATE DROP ALTER MERGE GO BACKUP DBCC");
        public static readonly HashSet<string> NotAlias = Set("WHERE JOIN INNER LEFT RIGHT OUTER CROSS FULL ON GROUP ORDER UNION WITH SET VALUES AS SELECT INSERT UPDATE DELETE FROM");
        internal const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

        #region Tokens and statements
        public static List<Tok> Lex(string s)
        {
            var r = new List<Tok>();
            for (int i = 0, n = s.Length, j; i < n; i = j)
            {
                char c = s[i], d = i + 1 < n ? s[i + 1] : '\0';
                j = i + 1;
                TK k = TK.Op;
                if (char.IsWhiteSpace(c)) continue;
                if (c == '-' && d == '-') { j = s.IndexOf('\n', i); j = j < 0 ? n : j; continue; }
                if (c == '/' && d == '*') { j = s.IndexOf("*/", i + 2, StringComparison.Ordinal); j = j < 0 ? n : j + 2; continue; }
                if (c == '\'' || c == '[' || c == '"' || (c == 'N' || c == 'n') && d == '\'')
                {
                    char close = c == '[' ? ']' : c == '"' ? '"' : '\'';
                    var sb = new StringBuilder();
                    for (j = c == 'N' || c == 'n' ? i + 2 : i + 1; j < n && (s[j] != close || j + 1 < n && s[j + 1] == close && j++ >= 0); j++) sb.Append(s[j]);
                    r.Add(new Tok(close == '\'' ? (c == '\'' ? TK.Str : TK.NStr) : TK.Name, sb.ToString()));
                    j++;
                    continue;
                }
                if (c == '0' && (d == 'x' || d == 'X')) { for (j = i + 2; j < n && Uri.IsHexDigit(s[j]); ) j++; k = TK.Hex; }
                else if (char.IsDigit(c) || c == '.' && char.IsDigit(d))
                {
                    while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                    if (j < n && (s[j] == 'e' || s[j] == 'E')) for (j += j + 1 < n && (s[j + 1] == '+' || s[j + 1] == '-') ? 2 : 1; j < n && char.IsDigit(s[j]); ) j++;
                    k = TK.Num;
                }
                else if (c == '@' || c == '_' || c == '#' || char.IsLetter(c))
                {
                    while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '#' || s[j] == '$' || s[j] == '@' && j == i + 1)) j++;
                    k = c == '@' ? TK.Var : TK.Word;
                }
                else if ("<>!".IndexOf(c) >= 0 && "<>=".IndexOf(d) >= 0 && !(c == '>' && d == '<') || "+-*/".IndexOf(c) >= 0 && d == '=') j++;
                r.Add(new Tok(k, s.Substring(i, j - i)));
            }
            return r;
        }

        public static List<Stmt> Parse(List<Tok> t)
        {
            var r = new List<Stmt>();
            for (int p = 0; Skip(t, ref p); ) r.Add(ParseOne(t, ref p));
            return r;
        }

        static bool Skip(List<Tok> t, ref int p)
        {
            while (p < t.Count && t[p].Op(";")) p++;
            return p < t.Count;
        }

        static Stmt ParseOne(List<Tok> t, ref int p)
        {
            Skip(t, ref p);
            var w = t[p].K == TK.Word ? t[p].S.ToUpperInvariant() : "";
            int at = p;
            bool next(params string[] ws) => at + 1 < t.Count && ws.Any(t[at + 1].Is);
            if (w == "BEGIN" && !next("TRAN", "TRANSACTION"))
            {
                var b = new Stmt { Kind = "block", Body = new List<Stmt>() };
                for (p++; Skip(t, ref p) && !t[p].Is("END"); ) b.Body.Add(ParseOne(t, ref p));
                p++;
                return b;
            }
            if (w == "IF")
            {
                var s = Simple("if", t, ref p, End(t, p));
                s.Then = ParseOne(t, ref p);
                int q = p;
                if (Skip(t, ref q) && t[q].Is("ELSE")) { p = q + 1; s.Else = ParseOne(t, ref p); }
                return s;
            }
            if ((w == "CREATE" || w == "ALTER") && (next("VIEW", "PROC", "PROCEDURE", "FUNCTION", "OR", "TRIGGER")))
                return Simple("sql", t, ref p, t.Count);
            var kind = w == "BEGIN" ? "begin" : w == "DECLARE" || w == "SET" || w == "USE" || w == "COMMIT" || w == "ROLLBACK" || w == "RETURN" ? w.ToLowerInvariant()
                : w == "EXEC" || w == "EXECUTE" ? "exec" : w == "PRINT" || w == "GO" ? "noop" : "sql";
            return Simple(kind, t, ref p, kind == "begin" ? End(t, p + 1) : kind == "return" && (p + 1 >= t.Count || Starts.Contains(t[p + 1].S) || t[p + 1].Op(";")) ? p + 1 : End(t, p));
        }

        static Stmt Simple(string kind, List<Tok> t, ref int p, int e)
        {
            var s = new Stmt { Kind = kind, T = t.GetRange(p, e - p) };
            p = e;
            return s;
        }

        /// <summary>End (exclusive) of the statement at i: the next top-level statement keyword or ';'.</summary>
        static int End(List<Tok> t, int i)
        {
            string head = t[i].S.ToUpperInvariant();
            int depth = 0, cases = 0;
            bool values = false, select = false, set = false;
            for (int j = i + 1; j < t.Count; j++)
            {
                var k = t[j];
                if (k.Op("(")) depth++;
                else if (k.Op(")")) depth--;
                else if (k.Op(";") && depth == 0) return j;
                else if (depth > 0 || k.K != TK.Word || head == "MERGE") continue;
                else if (k.Is("CASE")) cases++;
                else if (k.Is("END") && cases > 0) cases--;
                else if (k.Is("VALUES")) values = true;
                else if (cases == 0 && Starts.Contains(k.S))
                {
                    var prev = t[j - 1];
                    if (k.Is("SELECT") && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) continue;
                    if (k.Is("SELECT") && head == "INSERT" && !values && !select) { select = true; continue; }
                    if (k.Is("SET") && head == "UPDATE" && !set) { set = true; continue; }
                    if ((k.Is("DELETE") || k.Is("UPDATE")) && prev.Is("ON")) continue;
                    return j;
                }
            }
            return t.Count;
        }

        public static int Match(List<Tok> t, int open)
        {
            for (int d = 0, j = open; j < t.Count; j++)
                if (t[j].Op("(")) d++;
                else if (t[j].Op(")") && --d == 0) return j;
            throw new TSqlException(102, "Incorrect syntax near '('.");
        }

        /// <summary>Comma-separated items [A,B) of t[a..b) at its top level.</summary>
        public static List<(int A, int B)> Split(List<Tok> t, int a, int b)
        {
            var r = new List<(int, int)>();
            for (int j = a, s = a, d = 0; j <= b; j++)
                if (j == b || t[j].Op(",") && d == 0) { if (j > s) r.Add((s, j)); s = j + 1; }
                else if (t[j].Op("(")) d++;
                else if (t[j].Op(")")) d--;
            return r;
        }

        /// <summary>Index of the first top-level word w in t[a..b), or b.</summary>
        public static int TopLevel(List<Tok> t, int a, int b, string w)
        {
            for (int d = 0; a < b; a++)
                if (t[a].Op("(")) d++;
                else if (t[a].Op(")")) d--;
                else if (d == 0 && (t[a].Is(w) || t[a].Op(w))) break;
            return a;
        }

        public static string Text(List<Tok> t, int a, int b) => string.Join(" ", t.Skip(a).Take(b - a)).Replace(" ( ", "(").Replace(" )", ")").Replace(" , ", ",");

        /// <summary>Object name at i without schema and brackets; i is left after it.</summary>
        public static string ObjName(List<Tok> t, ref int i)
        {
            while (i + 2 < t.Count && t[i + 1].Op(".") && t[i + 2].IsName) i += 2;
            return t[i++].S;
        }
        #endregion

        #region Routines
        /// <summary>Routine of a CREATE/ALTER PROCEDURE or FUNCTION; a function's body must be one RETURN.</summary>
        public static Routine ParseRoutine(List<Tok> t)
        {
            int i = t[1].Is("OR") ? 3 : 1;
            var r = new Routine { Kind = t[i++].S.StartsWith("PROC", StringComparison.OrdinalIgnoreCase) ? "P" : "F" };
            r.Name = ObjName(t, ref i);
            if (t[i].Op("(")) i++;
            while (t[i].K == TK.Var)
            {
                string name = t[i++].S;
                if (t[i].Is("AS")) i++;
                int s = i++, e;
                if (t[i].Op("(")) i = Match(t, i) + 1;
                string type = Text(t, s, i);
                List<Tok> def = null;
                if (t[i].Op("="))
                {
                    for (e = ++i; !t[e].Op(",") && !t[e].Op(")") && t[e].K != TK.Var && !t[e].Is("AS") && !t[e].Is("OUTPUT") && !t[e].Is("OUT"); ) e++;
                    def = t.GetRange(i, e - i);
                    i = e;
                }
                while (t[i].Is("OUTPUT") || t[i].Is("OUT") || t[i].Is("READONLY")) i++;
                r.Params.Add((name, type, def));
                if (t[i].Op(",")) i++;
            }
            if (t[i].Op(")")) i++;
            if (t[i].Is("RETURNS"))
            {
                int s = ++i;
                if (t[i++].K == TK.Var) throw new TSqlException(102, "Multi-statement table functions are not supported by the stand-in.");
                if (t[i].Op("(")) i = Match(t, i) + 1;
                r.Returns = Text(t, s, i);
                if (t[s].Is("TABLE")) r.Kind = "T";
            }
            while (!t[i].Is("AS")) i++;
            int a = i + 1, b = t.Count;
            while (t[b - 1].Op(";")) b--;
            if (r.Kind != "P")
            {
                if (t[a].Is("BEGIN") && t[b - 1].Is("END")) for (a++, b--; t[b - 1].Op(";"); ) b--;
                if (!t[a++].Is("RETURN")) throw new TSqlException(102, "Only functions whose body is one RETURN are supported by the stand-in.");
                if (r.Kind == "T" && t[a].Op("(") && Match(t, a) == b - 1) { a++; b--; }
            }
            r.Body = t.GetRange(a, b - a);
            return r;
        }

        /// <summary>Expands calls of the catalog's functions: table functions become derived tables, scalar ones a CAST of their body.</summary>
        public static List<Tok> Expand(List<Tok> t, Catalog cat, int depth = 0)
        {
            for (int i = 0; i < t.Count && cat.Routines.Count > 0 && depth < 8; i++)
            {
                if (!t[i].IsName || i > 0 && t[i - 1].Op(".") && !(i > 1 && t[i - 2].S.Equals("dbo", StringComparison.OrdinalIgnoreCase))) continue;
                int j = i;
                var name = ObjName(t, ref j);
                if (j >= t.Count || !t[j].Op("(") || !cat.Routines.TryGetValue(name, out var f) || f.Kind == "P") continue;
                int close = Match(t, j);
                var args = Split(t, j + 1, close);
                var r = t.Take(i).Concat(Lex(f.Kind == "T" ? "(" : "CAST((")).ToList();
                foreach (var k in f.Body)
                {
                    int p = f.Params.FindIndex(x => k.K == TK.Var && string.Equals(x.Name, k.S, StringComparison.OrdinalIgnoreCase));
                    if (p < 0) { r.Add(k); continue; }
                    r.Add(new Tok(TK.Op, "("));
                    r.AddRange(p < args.Count && !t[args[p].A].Is("DEFAULT") ? t.GetRange(args[p].A, args[p].B - args[p].A) : f.Params[p].Default ?? Lex("NULL"));
                    r.Add(new Tok(TK.Op, ")"));
                }
                r.AddRange(Lex(f.Kind == "T" ? ")" : ") AS " + f.Returns + ")"));
                return Expand(r.Concat(t.Skip(close + 1)).ToList(), cat, depth + 1);
            }
            return CrossApply(t);
        }
        #endregion

        #region T-SQL to SQLite
        /// <summary>
        /// OBJECT_ID here reads only its first argument, so a type argument such as 'U' or 'P' is
        /// ignored and any table, view or routine of that name matches. SQL Server returns null
        /// when the object is of another type.
        /// </summary>
        static readonly Dictionary<string, string> Templates = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["isnull"] = "ifnull({0},{1})", ["left"] = "substr({0},1,{1})", ["right"] = "tright({0},{1})", ["substring"] = "substr({0},{1},{2})",
            ["count_big"] = "count({*})", ["min_active_rowversion"] = "(SELECT v + 1 FROM __dbts)", ["ceiling"] = "ceil({0})", ["scope_identity"] = "last_insert_rowid()",
            ["getdate"] = Now, ["sysdatetime"] = Now, ["getutcdate"] = Now.Replace(",'localtime'", ""), ["sysutcdatetime"] = Now.Replace(",'localtime'", ""),
            ["year"] = "datepart('year',{0})", ["month"] = "datepart('month',{0})", ["day"] = "datepart('day',{0})",
            ["object_id"] = "(SELECT coalesce((SELECT rowid FROM sqlite_master WHERE type IN ('table','view') AND name = objname({0}) COLLATE NOCASE),"
                + " (SELECT rowid + 1000000 FROM __routines WHERE name = objname({0}) COLLATE NOCASE)))",
        };

        /// <summary>SQLite text of one T-SQL statement (function calls already expanded).</summary>
        public static string ToSqlite(List<Tok> t, Ctx c)
        {
            var sb = new StringBuilder();
            c.Concat = ConcatOps(t, c);
            Emit(t, 0, t.Count, sb, c);
            return sb.ToString();
        }

        static void Emit(List<Tok> t, int a, int b, StringBuilder sb, Ctx c)
        {
            var limits = new Stack<string>();
            limits.Push(null);
            string Sub(int x, int y) { var s = new StringBuilder(); Emit(t, x, y, s, c); return s.ToString(); }
            for (int i = a; i < b; i++)
            {
                var k = t[i];
                var w = k.K == TK.Word ? k.S.ToLowerInvariant() : "";
                bool dbo(int x) => x < b && t[x].IsName && t[x].S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && x + 1 < b && t[x + 1].Op(".");
                if (dbo(i)) { i++; continue; }
                if (k.IsName && i + 1 < b && t[i + 1].Op(".") && dbo(i + 2)) { i += 3; continue; }
                // COLLATE and its collation name are dropped, so the comparison keeps the column's
                // own collation (CI for character columns created here). SQL Server applies the
                // named collation instead, for example a case-sensitive one.
                if (k.Op(";") || w == "collate" && i++ >= 0) continue;
                if (k.Op("(") && i + 2 < b && t[i + 1].Is("NOLOCK") && t[i + 2].Op(")")) { i += 2; continue; }
                if ((w == "with" || w == "option") && i + 1 < b && t[i + 1].Op("(")) { i = Match(t, i + 1); continue; }
                if (k.Op(")") && limits.Pop() is string lim) sb.Append(" LIMIT ").Append(lim);
                if (k.Op("(")) limits.Push(null);
                string text = k.Sqlite;
                if (w == "select")
                {
                    int j = i + 1;
                    if (j < b && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) text += " " + t[j++].S;
                    if (j < b && t[j].Is("TOP"))
                    {
                        int e = t[j + 1].Op("(") ? Match(t, j + 1) + 1 : j + 2;
                        limits.Pop();
                        // With PERCENT no LIMIT is pushed, so TOP (10) PERCENT returns every row,
                        // where SQL Server returns that share of the rows. WITH TIES is skipped
                        // just below, so exactly n rows come back even when SQL Server would add
                        // tied rows.
                        limits.Push(e < b && t[e].Is("PERCENT") ? null : Sub(j + 1, e));
                        j = e + (e < b && t[e].Is("PERCENT") ? 1 : 0);
                        if (j + 1 < b && t[j].Is("WITH") && t[j + 1].Is("TIES")) j += 2;
                    }
                    i = j - 1;
                }
                else if (w == "insert" && i + 1 < b && !t[i + 1].Is("INTO")) text = "INSERT INTO";
                else if (w == "delete" && i + 1 < b && !t[i + 1].Is("FROM") && !(i > 0 && t[i - 1].Is("ON"))) text = "DELETE FROM";
                else if (w == "offset")
                {
                    int rows = t.FindIndex(i, x => x.Is("ROWS") || x.Is("ROW")), e = rows + 1 < b && t[rows + 1].Is("FETCH") ? t.FindIndex(rows + 3, x => x.Is("ROWS") || x.Is("ROW")) : -1;
                    text = "LIMIT " + (e < 0 ? "-1" : Sub(rows + 3, e)) + " OFFSET " + Sub(i + 1, rows);
                    i = e < 0 ? rows : e + 1;
                }
                else if (w == "current_timestamp") text = Now;
                else if (k.K == TK.Word && i + 1 < b && t[i + 1].Op("(") && Call(t, i, c, out int end, out var call)) { text = call; i = end; }
                else if (k.K == TK.Var && k.S.StartsWith("@@")) text = SysVar(k.S, c);
                else if (k.Op("+") && c.Concat.Contains(i)) text = "||";
                char prev = sb.Length > 0 ? sb[sb.Length - 1] : ' ';
                if (!(k.Op(".") || k.Op(")") || k.Op(",") || prev == '.' || prev == ' ' || prev == '(' && !k.Op("("))) sb.Append(' ');
                sb.Append(text);
            }
            if (limits.Pop() is string last) sb.Append(" LIMIT ").Append(last);
        }

        static string SysVar(string v, Ctx c)
        {
            switch (v.ToUpperInvariant())
            {
                // SQLite's changes() counts only rows modified by INSERT, UPDATE or DELETE, so
                // after a SELECT this still reports the last modification. SQL Server's @@ROWCOUNT
                // gives the number of rows the SELECT returned.
                case "@@ROWCOUNT": return "changes()";
                case "@@IDENTITY": return "last_insert_rowid()";
                case "@@TRANCOUNT": return c.Session.TranCount.ToString(CultureInfo.InvariantCulture);
                default: throw new TSqlException(137, "Must declare the scalar variable \"" + v + "\".");
            }
        }

        /// <summary>SQLite text of the call at i when it differs from T-SQL's; end is its closing parenthesis.</summary>
        static bool Call(List<Tok> t, int i, Ctx c, out int end, out string text)
        {
            string n = t[i].S.ToLowerInvariant();
            end = Match(t, i + 1);
            var args = Split(t, i + 2, end);
            string Arg(int x) { var s = new StringBuilder(); Emit(t, args[x].A, args[x].B, s, c); return s.ToString(); }
            text = null;
            if (n.EndsWith("cast") || n.EndsWith("convert"))
            {
                bool cast = n.EndsWith("cast");
                int asAt = cast ? TopLevel(t, args[0].A, end, "AS") : 0;
                int a = cast ? args[0].A : args[1].A, b = cast ? asAt : args[1].B;
                var type = (cast ? Text(t, asAt + 1, end) : Text(t, args[0].A, args[0].B)).ToLowerInvariant();
                var value = new StringBuilder();
                Emit(t, a, b, value, c);
                text = b - a == 1 && (t[a].Is("NULL") || t[a].K == TK.Num && Regex.IsMatch(type, "^(bit|int|bigint|smallint|tinyint)$")) ? t[a].S
                    : "tcast(" + value + ",'" + type + "'" + (!cast && args.Count > 2 ? "," + Arg(2) : "") + ")";
            }
            else if (n == "datepart" || n == "dateadd" || n == "datediff")
                text = n + "('" + t[args[0].A].S.ToLowerInvariant() + "'" + string.Concat(args.Skip(1).Select((x, j) => "," + Arg(j + 1))) + ")";
            else if (n == "db_name" && args.Count == 0) text = "'" + c.Session.Db.Replace("'", "''") + "'";
            else if (Templates.TryGetValue(n, out var tpl))
                text = Regex.Replace(tpl, @"\{(\d|\*)\}", m => m.Value == "{*}" ? string.Join(",", args.Select((x, j) => Arg(j))) : Arg(m.Value[1] - '0'));
            if (text == null) end = i;
            return text != null;
        }

        /// <summary>Indexes of the '+' tokens that join strings (T-SQL +, SQLite ||): chains with a string operand.</summary>
        static HashSet<int> ConcatOps(List<Tok> t, Ctx c)
        {
            var r = new HashSet<int>();
            for (int i = 1; i < t.Count; i++)
            {
                if (!t[i].Op("+") || r.Contains(i)) continue;
                var ops = new List<int>();
                bool str = IsString(t, Operand(t, i - 1, -1), i, c);
                for (int j = i; j < t.Count && t[j].Op("+"); j = Operand(t, j + 1, 1) + 1)
                {
                    ops.Add(j);
                    str |= IsString(t, j + 1, Operand(t, j + 1, 1) + 1, c);
                }
                if (str) r.UnionWith(ops);
            }
            return r;
        }

        /// <summary>Far end of the operand whose near edge is t[i], going in direction dir.</summary>
        static int Operand(List<Tok> t, int i, int dir)
        {
            if (i < 0 || i >= t.Count) return i;
            string open = dir > 0 ? "(" : ")", close = dir > 0 ? ")" : "(", caseOpen = dir > 0 ? "CASE" : "END", caseClose = dir > 0 ? "END" : "CASE";
            if (dir > 0 && t[i].K == TK.Word && i + 1 < t.Count && t[i + 1].Op("(")) i++;
            if (t[i].Op(open) || t[i].Is(caseOpen))
            {
                for (int d = 0; i >= 0 && i < t.Count; i += dir)
                    if (t[i].Op(open) || t[i].Is(caseOpen)) d++;
                    else if ((t[i].Op(close) || t[i].Is(caseClose)) && --d == 0) break;
                return dir < 0 && i > 0 && t[i].Op("(") && t[i - 1].K == TK.Word ? i - 1 : i;
            }
            while (i + 2 * dir >= 0 && i + 2 * dir < t.Count && t[i + dir].Op(".")) i += 2 * dir;
            return i;
        }

        static bool IsString(List<Tok> t, int a, int b, Ctx c) => Regex.IsMatch(c.TypeOf(t, a, b, 0) ?? "", "char|text|xml|sysname", RegexOptions.IgnoreCase);

        /// <summary>SQLite CREATE TABLE for a T-SQL one (t[open] is its '('), with the declared T-SQL type of each column.</summary>
        public static string CreateTable(List<Tok> t, Ctx c, string table, int open, List<(string Col, string Type)> cols)
        {
            var items = Split(t, open + 1, Match(t, open));
            bool IsConstraint(int a) => new[] { "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "INDEX" }.Any(t[a].Is);
            var identity = items.Where(x => !IsConstraint(x.A) && t.Skip(x.A).Take(x.B - x.A).Any(k => k.Is("IDENTITY"))).Select(x => t[x.A].S).FirstOrDefault();
            var defs = new List<string>();
            foreach (var (a, b) in items)
            {
                int i = a;
                var def = new StringBuilder();
                string type = null;
                if (!IsConstraint(a))
                {
                    string name = t[i++].S;
                    def.Append('[').Append(name).Append("] ");
                    if (t[i].Is("AS")) type = "";
                    else
                    {
                        int s = i++;
                        if (i < b && t[i].Op("(")) i = Match(t, i) + 1;
                        type = Text(t, s, i).ToLowerInvariant();
                        // Declared lengths stay in the SQLite type, but SQLite does not enforce
                        // them, so a value longer than varchar(10) is stored whole. SQL Server
                        // rejects such a value with a truncation error.
                        def.Append(name == identity ? "INTEGER PRIMARY KEY AUTOINCREMENT" : Regex.Replace(type, @"\(\s*max\s*\)", ""));
                    }
                    cols.Add((name, type == "" ? null : type));
                }
                var rest = new List<Tok>();
                for (; i < b; i++)
                {
                    var k = t[i];
                    if (k.K == TK.Word && Set("CLUSTERED NONCLUSTERED ROWGUIDCOL SPARSE PERSISTED").Contains(k.S)) continue;
                    // For IDENTITY, the (seed, increment) part is dropped and the column becomes
                    // an AUTOINCREMENT rowid, so values start at 1 and grow by 1 whatever the
                    // declaration says. SQL Server starts at the seed and steps by the increment.
                    if (k.Is("IDENTITY") && i + 1 < b && t[i + 1].Op("(") || k.Is("WITH") && i + 1 < b && t[i + 1].Op("(")) i = Match(t, i + 1);
                    else if (k.Is("NOT") && i + 1 < b && t[i + 1].Is("FOR")) i += 2;
                    else if (k.Is("COLLATE") || k.Is("TEXTIMAGE_ON") || k.Is("ON") && i + 1 < b && !t[i + 1].Is("DELETE") && !t[i + 1].Is("UPDATE")) i++;
                    else if (k.Is("FOREIGN") && type != null || k.Is("PRIMARY") && type != null && t[a].S == identity) i++;
                    else if (!k.Is("IDENTITY")) rest.Add(k);
                }
                int pk = rest.FindIndex(x => x.Is("PRIMARY"));
                if (type == null && pk >= 0 && identity != null)
                {
                    int o = rest.FindIndex(x => x.Op("("));
                    var keys = Split(rest, o + 1, Match(rest, o));
                    if (keys.Count == 1 && rest[keys[0].A].S == identity) continue;
                    rest[pk] = new Tok(TK.Word, "UNIQUE");
                    rest.RemoveAt(pk + 1);
                }
                var e = new StringBuilder(" ");
                Emit(rest, 0, rest.Count, e, c);
                defs.Add(def.Append(e).Append(Regex.IsMatch(type ?? "", "char|text|uniqueidentifier|sysname") ? " COLLATE CI" : "").ToString());
            }
            return "CREATE " + (table[0] == '#' ? "TEMP " : "") + "TABLE [" + table + "] (" + string.Join(", ", defs) + ")";
        }
        #endregion
    }

    /// <summary>Context of one statement: the session, catalog, variable types and the inference of T-SQL types over its tokens.</summary>
    internal sealed class Ctx
    {
        public readonly Session Session;
        public readonly Catalog Cat;
        readonly Func<string, string> _varType;
        public HashSet<int> Concat = new HashSet<int>();
        List<Tok> _t;
        Dictionary<string, string> _aliases;
        Dictionary<string, int> _derived;
        List<string> _tables;
        List<(string Alias, int A, int B, int Sel)> _items;

        /// <summary>Result types of T-SQL functions; "@n" is the type of argument n (else of n + 1).</summary>
        static readonly Dictionary<string, string> FnTypes = ("count len charindex datepart datediff year month day object_id=int;count_big row_number rank dense_rank=bigint;"
            + "scope_identity=numeric(38,0);newid=uniqueidentifier;getdate getutcdate=datetime;sysdatetime sysutcdatetime=datetime2;dateadd=@2;iif=@1;"
            + "isnull coalesce sum min max avg abs round floor ceiling nullif=@0;upper lower ltrim rtrim substring replace left right db_name=nvarchar")
            .Split(';').SelectMany(g => g.Split('=')[0].Split(' ').Select(f => (f, g.Split('=')[1]))).ToDictionary(x => x.Item1, x => x.Item2, StringComparer.OrdinalIgnoreCase);

        public Ctx(Session s, Catalog cat, Func<string, string> varType) { Session = s; Cat = cat; _varType = varType; }

        /// <summary>Indexes the tables and their aliases, derived tables and select items of the statement.</summary>
        void Index(List<Tok> t)
        {
            if (_t == t) return;
            _t = t;
            _aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            _derived = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            _tables = new List<string>();
            _items = new List<(string, int, int, int)>();
            var open = new Stack<int>();
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                int j = i + 1 < t.Count && t[i + 1].Is("AS") ? i + 2 : i + 1;
                bool alias = j < t.Count && t[j].IsName && !TSql.NotAlias.Contains(t[j].S);
                if (k.Op("(")) open.Push(i);
                else if (k.Op(")") && open.Count > 0 && t[open.Peek() + 1].Is("SELECT") & alias) _derived[t[j].S] = open.Pop() + 1;
                else if (k.Op(")") && open.Count > 0) open.Pop();
                else if (k.IsName && Cat.Cols.ContainsKey(k.S) && !(i + 1 < t.Count && t[i + 1].Op(".")))
                {
                    if (!_tables.Contains(k.S)) _tables.Add(k.S);
                    if (alias) _aliases[t[j].S] = k.S;
                }
                if (!k.Is("SELECT")) continue;
                int a = i + 1, d = 0, e;
                if (a < t.Count && (t[a].Is("DISTINCT") || t[a].Is("ALL"))) a++;
                if (a < t.Count && t[a].Is("TOP")) a = t[a + 1].Op("(") ? TSql.Match(t, a + 1) + 1 : a + 2;
                for (e = a; e < t.Count && !(d == 0 && new[] { "FROM", "WHERE", "UNION", "INTO", "ORDER", "GROUP" }.Any(t[e].Is)) && !t[e].Op(";"); e++)
                    if (t[e].Op("(")) d++;
                    else if (t[e].Op(")") && --d < 0) break;
                foreach (var (x, y) in TSql.Split(t, a, e))
                    _items.Add(y - x > 2 && t[y - 2].Is("AS") ? (t[y - 1].S, x, y - 2, i)
                        : y - x > 1 && t[y - 1].IsName && (t[y - 2].IsName || t[y - 2].Op(")")) ? (t[y - 1].S, x, y - 1, i)
                        : (t[y - 1].IsName ? t[y - 1].S : null, x, y, i));
            }
        }

        /// <summary>T-SQL type of result column col (named name) of the statement's first SELECT, or null.</summary>
        public string ColumnType(List<Tok> t, int col, string name, int fields)
        {
            Index(t);
            int first = t.FindIndex(x => x.Is("SELECT"));
            var top = _items.Where(x => x.Sel == first).ToList();
            return top.Count == fields && !top.Any(x => t[x.B - 1].Op("*")) ? TypeOf(t, top[col].A, top[col].B, 0) : Column(null, name, 0, -1);
        }

        /// <summary>T-SQL type of the expression t[a..b), or null when unknown.</summary>
        public string TypeOf(List<Tok> t, int a, int b, int depth)
        {
            Index(t);
            while (b - a > 1 && t[a].Op("(") && TSql.Match(t, a) == b - 1) { a++; b--; }
            if (a >= b || depth > 12) return null;
            var k = t[a];
            if (b - a == 1)
                switch (k.K)
                {
                    // Both plain and N-prefixed string literals are typed nvarchar here, while SQL
                    // Server types a literal without N as varchar.
                    case TK.Str: case TK.NStr: return "nvarchar";
                    // An integer literal beyond int range is typed bigint, and a literal with a
                    // point is typed decimal(38, digits after the point). SQL Server types both as
                    // numeric with a precision taken from the literal's digits, e.g. 3000000000 as
                    // numeric(10,0).
                    case TK.Num: return k.S.Contains(".") ? "decimal(38," + (k.S.Length - k.S.IndexOf('.') - 1) + ")" : long.TryParse(k.S, out var l) && l <= int.MaxValue ? "int" : "bigint";
                    case TK.Hex: return "varbinary";
                    case TK.Var: return k.S.StartsWith("@@") ? (k.S.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase) ? "numeric(38,0)" : "int") : _varType(k.S);
                    case TK.Op: return null;
                    default: return k.Is("NULL") ? null : Column(null, k.S, depth, a);
                }
            if (k.Op("(") && t[a + 1].Is("SELECT"))
            {
                var item = _items.FirstOrDefault(x => x.Sel == a + 1);
                return item.B > 0 ? TypeOf(t, item.A, item.B, depth + 1) : null;
            }
            if (k.IsName && b - a == 3 && t[a + 1].Op(".")) return Column(k.S, t[a + 2].S, depth, a);
            if (k.Is("CASE"))
            {
                for (int i = a + 1, d = 0; i < b; i++)
                    if (t[i].Op("(") || t[i].Is("CASE")) d++;
                    else if (t[i].Op(")") || t[i].Is("END")) d--;
                    else if (d == 0 && (t[i].Is("THEN") || t[i].Is("ELSE")))
                    {
                        int e = i + 1;
                        for (int d2 = 0; e < b && !(d2 == 0 && (t[e].Is("WHEN") || t[e].Is("ELSE"))); e++)
                            if (t[e].Op("(") || t[e].Is("CASE")) d2++;
                            else if ((t[e].Op(")") || t[e].Is("END")) && --d2 < 0) break;
                        var r = TypeOf(t, i + 1, e, depth + 1);
                        if (r != null) return r;
                    }
                return null;
            }
            if (k.K == TK.Word && t[a + 1].Op("(") && TSql.Match(t, a + 1) == b - 1)
            {
                var args = TSql.Split(t, a + 2, b - 1);
                string Arg(int x) => x < args.Count ? TypeOf(t, args[x].A, args[x].B, depth + 1) : null;
                var fn = k.S.ToLowerInvariant();
                if (fn.EndsWith("cast")) return TSql.Text(t, TSql.TopLevel(t, a + 2, b - 1, "AS") + 1, b - 1).ToLowerInvariant();
                if (fn.EndsWith("convert")) return TSql.Text(t, args[0].A, args[0].B).ToLowerInvariant();
                if (FnTypes.TryGetValue(fn, out var type)) return type.StartsWith("@") ? Arg(type[1] - '0') ?? Arg(type[1] - '0' + 1) : type;
                return null;
            }
            if (k.Op("-") || k.Op("+")) return TypeOf(t, a + 1, b, depth + 1);
            for (int i = a + 1, d = 0; i < b; i++)
                if (t[i].Op("(")) d++;
                else if (t[i].Op(")")) d--;
                else if (d == 0 && t[i].K == TK.Op && "+-*/%".Contains(t[i].S))
                    return Concat.Contains(i) ? "nvarchar" : TypeOf(t, a, i, depth + 1) ?? TypeOf(t, i + 1, b, depth + 1);
            return null;
        }

        /// <summary>Type of column col of qual (a derived table's item, a table or its alias), or of any table or item named so.</summary>
        string Column(string qual, string col, int depth, int at)
        {
            bool Eq(string x) => string.Equals(x, col, StringComparison.OrdinalIgnoreCase);
            string ty;
            if (qual != null && _derived.TryGetValue(qual, out var sel))
                foreach (var it in _items.Where(x => x.Sel == sel && Eq(x.Alias)))
                    if ((ty = TypeOf(_t, it.A, it.B, depth + 1)) != null) return ty;
            if (qual != null && (_aliases.TryGetValue(qual, out var table) || Cat.Cols.ContainsKey(table = qual)) && Cat.Cols[table].TryGetValue(col, out ty)) return ty;
            foreach (var tb in _tables) if (Cat.Cols[tb].TryGetValue(col, out ty)) return ty;
            if (qual == null)
                foreach (var it in _items.Where(x => Eq(x.Alias) && !(x.A <= at && at < x.B) && !Eq(_t[x.B - 1].S)))
                    if ((ty = TypeOf(_t, it.A, it.B, depth + 1)) != null) return ty;
            return null;
        }
    }

    /// <summary>T-SQL functions and the case-insensitive collation CI, registered into SQLite (values: long, double, string, byte[]).</summary>
    internal static class Fn
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly ConcurrentDictionary<string, Regex> Likes = new ConcurrentDictionary<string, Regex>();
        static readonly string[] Formats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyyMMdd", "yyyy.MM.dd", "dd.MM.yyyy", "dd.MM.yyyy HH:mm:ss" };

        public static void Register()
        {
            foreach (var t in typeof(Fn).GetNestedTypes(System.Reflection.BindingFlags.NonPublic)) SqliteFunction.RegisterFunction(t);
        }

        static bool Null(object v) => v == null || v is DBNull;
        static string Str(object v) => Null(v) ? null : v is double d ? d.ToString("R", Inv) : Convert.ToString(v, Inv);
        public static string Canon(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

        public static DateTime Date(object v)
        {
            if (v is DateTime d) return d;
            var s = Str(v).Trim();
            if (DateTime.TryParseExact(s, Formats, Inv, DateTimeStyles.None, out d) || DateTime.TryParse(s, Inv, DateTimeStyles.None, out d)) return d;
            throw new TSqlException(241, "Conversion failed when converting date and/or time from character string.");
        }

        /// <summary>T-SQL CAST/CONVERT of a SQLite value, with the CONVERT date styles EF uses.</summary>
        static object Cast(object v, string type, object style)
        {
            if (Null(v)) return null;
            var m = Regex.Match(type, @"^\s*(\w+)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+))?\))?");
            switch (m.Groups[1].Value)
            {
                // Any string other than '0' or 'false' becomes 1 here. SQL Server converts only
                // 'true', 'false' and numeric strings, and raises a conversion error for others
                // such as 'abc'.
                case "bit": return v is string s ? (s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase) ? 0L : 1L) : Convert.ToDouble(v, Inv) != 0 ? 1L : 0L;
                case "bigint": case "int": case "smallint": case "tinyint":
                    if (v is byte[] b) return b.Aggregate(0L, (r, x) => r << 8 | x);
                    if (v is string si && !long.TryParse(si.Trim(), NumberStyles.Integer, Inv, out _)) throw new TSqlException(245, "Conversion failed when converting the value '" + si + "' to data type " + type + ".");
                    return v is long || v is string ? Convert.ToInt64(v, Inv) : (long)Math.Truncate(Convert.ToDouble(v, Inv));
                case "float": case "real": case "money": case "decimal": case "numeric":
                    var f = Convert.ToDouble(v, Inv);
                    // Without a scale in the type (decimal, decimal(10), numeric, money) the
                    // double comes back unrounded. SQL Server uses scale 0 for decimal and
                    // numeric, so CAST(1.5 AS decimal) gives 2, and money keeps four decimals.
                    return m.Groups[3].Success ? Math.Round(f, int.Parse(m.Groups[3].Value, Inv)) : f;
                // Canon keeps exactly three fraction digits, so datetime2 is cut to milliseconds
                // where SQL Server keeps seven. smalldatetime keeps its seconds instead of being
                // rounded to the minute. datetime is not rounded to SQL Server's .000/.003/.007
                // steps.
                case "datetime": case "datetime2": case "smalldatetime": return Canon(Date(v));
                case "date": return Canon(Date(v).Date);
                case "uniqueidentifier": return (v is byte[] g ? new Guid(g) : Guid.Parse(Str(v))).ToString().ToUpperInvariant();
                case "varbinary": case "binary": case "rowversion": case "timestamp":
                    // Integers arrive from SQLite as long, so CAST(1 AS varbinary) gives eight
                    // bytes where SQL Server gives four for an int. Strings become UTF-8 bytes,
                    // unlike SQL Server, which uses the code page for varchar and UTF-16 for
                    // nvarchar.
                    return v is long l ? BitConverter.GetBytes(l).Reverse().ToArray() : v as byte[] ?? Encoding.UTF8.GetBytes(Str(v));
                default:
                    int st = Null(style) ? 0 : Convert.ToInt32(style, Inv);
                    // Style 120 gets milliseconds here, though SQL Server's style 120 stops at
                    // seconds. With style 0 the stored text is returned, whereas SQL Server
                    // renders a datetime in its 'mon dd yyyy hh:miAM' form.
                    var str = st == 0 || v is long || v is double ? Str(v) : Date(v).ToString(st == 102 ? "yyyy.MM.dd" : st == 104 ? "dd.MM.yyyy" : st == 112 ? "yyyyMMdd" : "yyyy-MM-dd HH:mm:ss.fff", Inv);
                    // A character type with no length is never cut here. SQL Server cuts CAST and
                    // CONVERT to varchar or nvarchar without a length at 30 characters.
                    return m.Groups[2].Success && int.TryParse(m.Groups[2].Value, out var len) && str.Length > len ? str.Substring(0, len) : str;
            }
        }

        /// <summary>
        /// Quarter, dayofyear, week, iso_week, microsecond and nanosecond are missing from this
        /// list, so DATEPART, DATEADD and DATEDIFF raise error 155 for them. SQL Server accepts all
        /// of these.
        /// </summary>
        static readonly string[] Parts = { "year yy yyyy", "month mm m", "day dd d", "hour hh", "minute mi n", "second ss s", "millisecond ms", "weekday dw" };

        static int Part(object p)
        {
            int i = Array.FindIndex(Parts, x => x.Split(' ').Contains(Str(p).ToLowerInvariant()));
            return i >= 0 ? i : throw new TSqlException(155, "'" + p + "' is not a recognized datepart option.");
        }

        /// <summary>
        /// The weekday is fixed with Sunday as 1, as under SQL Server's default us_english setting,
        /// and ignores SET DATEFIRST, which changes the numbering in SQL Server.
        /// </summary>
        static long DatePart(object part, DateTime d) => new long[] { d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second, d.Millisecond, (int)d.DayOfWeek + 1 }[Part(part)];

        static DateTime DateAdd(object part, long n, DateTime d)
        {
            int p = Part(part);
            return p == 0 ? d.AddYears((int)n) : p == 1 ? d.AddMonths((int)n) : d.AddTicks(n * new[] { 0, 0, TimeSpan.TicksPerDay, TimeSpan.TicksPerHour, TimeSpan.TicksPerMinute, TimeSpan.TicksPerSecond, TimeSpan.TicksPerMillisecond, TimeSpan.TicksPerDay }[p]);
        }

        /// <summary>DATEDIFF: the number of part boundaries crossed from a to b.</summary>
        static long DateDiff(object part, DateTime a, DateTime b)
        {
            int p = Part(part);
            if (p == 0) return b.Year - a.Year;
            if (p == 1) return (b.Year - a.Year) * 12 + b.Month - a.Month;
            long unit = new[] { 0, 0, TimeSpan.TicksPerDay, TimeSpan.TicksPerHour, TimeSpan.TicksPerMinute, TimeSpan.TicksPerSecond, TimeSpan.TicksPerMillisecond, TimeSpan.TicksPerDay }[p];
            return b.Ticks / unit - a.Ticks / unit;
        }

        /// <summary>T-SQL LIKE (%, _, [set], ESCAPE), case-insensitive like the server's collation.</summary>
        static object Like(object pattern, object value, object escape)
        {
            if (Null(pattern) || Null(value)) return null;
            string p = Str(pattern), e = Str(escape) ?? "";
            var re = Likes.GetOrAdd(e + "\u0001" + p, _ =>
            {
                var sb = new StringBuilder("^");
                for (int i = 0, j; i < p.Length; i++)
                    if (e.Length > 0 && p[i] == e[0] && i + 1 < p.Length) sb.Append(Regex.Escape(p[++i].ToString()));
                    else if (p[i] == '%' || p[i] == '_') sb.Append(p[i] == '%' ? ".*" : ".");
                    else if (p[i] == '[' && (j = p.IndexOf(']', i + 2)) > 0) { sb.Append('[').Append(p[i + 1] == '^' ? "^" : "").Append(Regex.Escape(p.Substring(p[i + 1] == '^' ? i + 2 : i + 1, j - i - (p[i + 1] == '^' ? 2 : 1)))).Append(']'); i = j; }
                    else sb.Append(Regex.Escape(p[i].ToString()));
                return new Regex(sb.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            });
            return re.IsMatch(Str(value).TrimEnd(' ')) || re.IsMatch(Str(value)) ? 1L : 0L;
        }

        [SqliteFunction(Name = "CI", FuncType = FunctionType.Collation)]
        sealed class Ci : SqliteFunction { public override int Compare(string a, string b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase); }
        [SqliteFunction(Name = "upper", Arguments = 1)]
        sealed class Upper : SqliteFunction { public override object Invoke(object[] a) => Str(a[0])?.ToUpperInvariant(); }
        [SqliteFunction(Name = "lower", Arguments = 1)]
        sealed class Lower : SqliteFunction { public override object Invoke(object[] a) => Str(a[0])?.ToLowerInvariant(); }
        [SqliteFunction(Name = "like", Arguments = 2)]
        sealed class Like2 : SqliteFunction { public override object Invoke(object[] a) => Like(a[0], a[1], null); }
        [SqliteFunction(Name = "like", Arguments = 3)]
        sealed class Like3 : SqliteFunction { public override object Invoke(object[] a) => Like(a[0], a[1], a[2]); }
        [SqliteFunction(Name = "tcast", Arguments = -1)]
        sealed class TCast : SqliteFunction { public override object Invoke(object[] a) => Cast(a[0], (string)a[1], a.Length > 2 ? a[2] : null); }
        [SqliteFunction(Name = "len", Arguments = 1)]
        sealed class Len : SqliteFunction { public override object Invoke(object[] a) => Str(a[0])?.TrimEnd(' ').Length; }
        [SqliteFunction(Name = "charindex", Arguments = -1)]
        sealed class CharIndex : SqliteFunction
        {
            public override object Invoke(object[] a) => Null(a[0]) || Null(a[1]) ? null
                : (object)(Str(a[1]).IndexOf(Str(a[0]), Math.Max(0, Math.Min(Str(a[1]).Length, a.Length > 2 ? Convert.ToInt32(a[2], Inv) - 1 : 0)), StringComparison.OrdinalIgnoreCase) + 1);
        }
        [SqliteFunction(Name = "tright", Arguments = 2)]
        sealed class Right : SqliteFunction { public override object Invoke(object[] a) => Str(a[0])?.Substring(Math.Max(0, Str(a[0]).Length - Convert.ToInt32(a[1], Inv))); }
        [SqliteFunction(Name = "datepart", Arguments = 2)]
        sealed class DatePartFn : SqliteFunction { public override object Invoke(object[] a) => Null(a[1]) ? null : (object)DatePart(a[0], Date(a[1])); }
        [SqliteFunction(Name = "dateadd", Arguments = 3)]
        sealed class DateAddFn : SqliteFunction { public override object Invoke(object[] a) => Null(a[1]) || Null(a[2]) ? null : Canon(DateAdd(a[0], Convert.ToInt64(a[1], Inv), Date(a[2]))); }
        [SqliteFunction(Name = "datediff", Arguments = 3)]
        sealed class DateDiffFn : SqliteFunction { public override object Invoke(object[] a) => Null(a[1]) || Null(a[2]) ? null : (object)DateDiff(a[0], Date(a[1]), Date(a[2])); }
        [SqliteFunction(Name = "newid", Arguments = 0)]
        sealed class NewId : SqliteFunction { public override object Invoke(object[] a) => Guid.NewGuid().ToString().ToUpperInvariant(); }
        [SqliteFunction(Name = "objname", Arguments = 1)]
        sealed class ObjName : SqliteFunction { public override object Invoke(object[] a) => Null(a[0]) ? null : Regex.Replace(Str(a[0]), @"^(.*\.)?\[?([^\].]*)\]?$", "$2"); }
        [SqliteFunction(Name = "db_id", Arguments = 1)]
        sealed class DbId : SqliteFunction { public override object Invoke(object[] a) => Session.Current.Server.DbId(Str(a[0])); }
    }
}
