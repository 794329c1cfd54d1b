// Part of the SQL Server stand-in (see SqlServerStandIn.cs): CROSS APPLY, which SQLite lacks.
using System.Collections.Generic;
using System.Linq;

namespace IS.DaldeNia.Stubs.SqlServer
{
    internal static partial class TSql
    {
        /// <summary>
        /// "CROSS APPLY (SELECT [TOP(n)] ... FROM tbl [a] WHERE ... ORDER BY ...) x" becomes
        /// "JOIN tbl x ON x.rowid IN (SELECT [TOP(n)] a.rowid FROM tbl [a] WHERE ... ORDER BY ...)": the rows the correlated
        /// query picks from one table, joined whole.
        /// </summary>
        static List<Tok> CrossApply(List<Tok> t)
        {
            for (int i = 0; i + 3 < t.Count; i++)
            {
                if (!t[i].Is("CROSS") || !t[i + 1].Is("APPLY") || !t[i + 2].Op("(") || !t[i + 3].Is("SELECT")) continue;
                int close = Match(t, i + 2), from = TopLevel(t, i + 4, close, "FROM"), j = from + 1;
                if (from == close || close + 1 >= t.Count) throw new TSqlException(102, "Only CROSS APPLY of a SELECT from one table is supported by the stand-in.");
                ObjName(t, ref j);
                var table = t.GetRange(from + 1, j - from - 1);
                var qualifier = j < close && t[j].IsName && !NotAlias.Contains(t[j].S) ? new List<Tok> { t[j] } : table;
                var top = t[i + 4].Is("TOP") ? t.GetRange(i + 4, t[i + 5].Op("(") ? Match(t, i + 5) - i - 3 : 2) : new List<Tok>();
                var alias = t[close + 1].Is("AS") ? t[close + 2] : t[close + 1];
                var r = t.Take(i).Concat(Lex("JOIN")).Concat(table).Concat(new[] { alias }).Concat(Lex("ON")).Concat(new[] { alias }).Concat(Lex(". rowid IN ( SELECT"))
                    .Concat(top).Concat(qualifier).Concat(Lex(". rowid")).Concat(t.GetRange(from, close - from + 1))
                    .Concat(t.Skip(close + (t[close + 1].Is("AS") ? 3 : 2)));
                return CrossApply(r.ToList());
            }
            return t;
        }
    }
}
