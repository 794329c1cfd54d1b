// Part of the SQL Server stand-in (see SqlServerStandIn.cs): TDS data types. ColType writes result columns as their
// declared T-SQL types; TdsReader reads RPC parameters into SQLite values (datetime as 'yyyy-MM-dd HH:mm:ss.fff' text,
// uniqueidentifier as upper-case text, bit as 0/1, decimal and money as REAL).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace IS.DaldeNia.Stubs.SqlServer
{
    /// <summary>TDS type of a result column (its COLMETADATA TYPE_INFO) and the writing of its values.</summary>
    internal sealed class ColType
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public readonly byte[] Info;
        readonly char _kind;
        readonly int _size;

        ColType(char kind, int size, params byte[] info) { _kind = kind; _size = size; Info = info; }

        /// <summary>Column type of a T-SQL type such as "bigint" or "decimal(18,2)"; null when it is none.</summary>
        public static ColType Parse(string tsql)
        {
            var m = Regex.Match(tsql ?? "", @"^\s*(\w+)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+)\s*)?\))?");
            string n = m.Groups[1].Value.ToLowerInvariant();
            int Arg(int g, int d) => m.Groups[g].Success && int.TryParse(m.Groups[g].Value, out var v) ? v : d;
            switch (n)
            {
                case "bigint": case "int": case "smallint": case "tinyint":
                    int len = n == "bigint" ? 8 : n == "int" ? 4 : n == "smallint" ? 2 : 1;
                    return new ColType('I', len, 0x26, (byte)len);
                case "bit": return new ColType('B', 1, 0x68, 1);
                case "float": case "real": return new ColType('F', n == "real" ? 4 : 8, 0x6D, (byte)(n == "real" ? 4 : 8));
                case "decimal": case "numeric": case "money": case "smallmoney":
                    int scale = n.EndsWith("money") ? 4 : Arg(3, 0);
                    // Money and smallmoney go out as decimal(19,4) and decimal(10,4), and every
                    // decimal declares and writes the full 17-byte length, unlike SQL Server,
                    // which sends money as its own TDS money type and sizes decimals by precision
                    // (5, 9, 13 or 17 bytes).
                    return new ColType('D', scale, 0x6A, 17, (byte)(n == "money" ? 19 : n == "smallmoney" ? 10 : Arg(2, 18)), (byte)scale);
                // smalldatetime is written as an 8-byte datetime here, while SQL Server sends it
                // in 4 bytes.
                case "datetime": case "smalldatetime": return new ColType('T', 8, 0x6F, 8);
                // datetime2 always declares scale 7, whereas SQL Server reports the column's
                // declared scale.
                case "datetime2": return new ColType('2', 8, 0x2A, 7);
                case "date": return new ColType('d', 3, 0x28);
                case "uniqueidentifier": return new ColType('G', 16, 0x24, 16);
                case "nvarchar": case "varchar": case "nchar": case "char": case "ntext": case "text": case "xml": case "sysname":
                    // All character types, varchar, text and xml included, are declared as
                    // nvarchar(max) with one fixed collation, unlike SQL Server, which reports
                    // each column's own type, length and collation.
                    return new ColType('S', 0, 0xE7, 0xFF, 0xFF, 0x19, 0x04, 0xD0, 0x00, 0x00);
                // All binary types, rowversion included, go out as varbinary(max), while SQL
                // Server reports rowversion as binary(8).
                case "varbinary": case "binary": case "image": case "rowversion": case "timestamp": return new ColType('X', 0, 0xA5, 0xFF, 0xFF);
                default: return null;
            }
        }

        /// <summary>Column type guessed from a value when nothing declares it.</summary>
        public static ColType Of(object v) => Parse(v is long l ? (l >= int.MinValue && l <= int.MaxValue ? "int" : "bigint") : v is int ? "int" : v is short ? "smallint"
            : v is byte ? "tinyint" : v is bool ? "bit" : v is double || v is float ? "float" : v is decimal ? "decimal(38,8)" : v is DateTime ? "datetime"
            : v is Guid ? "uniqueidentifier" : v is byte[] ? "varbinary" : "nvarchar");

        public void Write(Stream o, object v)
        {
            void W(byte[] b, int n = -1) => o.Write(b, 0, n < 0 ? b.Length : n);
            if (v == null) { W(_kind == 'S' || _kind == 'X' ? BitConverter.GetBytes(-1L) : new byte[1]); return; }
            switch (_kind)
            {
                case 'I':
                    o.WriteByte((byte)_size);
                    W(BitConverter.GetBytes(v is bool b ? (b ? 1L : 0L) : Convert.ToInt64(v is double || v is decimal ? Math.Truncate(Convert.ToDecimal(v, Inv)) : v, Inv)), _size);
                    break;
                case 'B':
                    W(new byte[] { 1, (byte)(v is bool bv ? (bv ? 1 : 0) : v is string sv ? (sv == "0" || sv.Equals("false", StringComparison.OrdinalIgnoreCase) ? 0 : 1) : Convert.ToDouble(v, Inv) != 0 ? 1 : 0) });
                    break;
                case 'F':
                    o.WriteByte((byte)_size);
                    W(_size == 8 ? BitConverter.GetBytes(Convert.ToDouble(v, Inv)) : BitConverter.GetBytes(Convert.ToSingle(v, Inv)));
                    break;
                case 'D':
                    decimal m = Math.Round(v is string ds ? decimal.Parse(ds, NumberStyles.Float, Inv) : Convert.ToDecimal(v, Inv), _size);
                    var bits = decimal.GetBits(decimal.Truncate(Math.Abs(m) * (decimal)Math.Pow(10, _size)));
                    W(new byte[] { 17, (byte)(m < 0 ? 0 : 1) });
                    foreach (var x in new[] { bits[0], bits[1], bits[2], 0 }) W(BitConverter.GetBytes(x));
                    break;
                case 'T': case '2': case 'd':
                    var dt = v is DateTime t ? t : Fn.Date(v);
                    int days = (dt.Date - (_kind == 'T' ? new DateTime(1900, 1, 1) : DateTime.MinValue)).Days;
                    o.WriteByte((byte)_size);
                    if (_kind == 'T') W(BitConverter.GetBytes((long)days & 0xFFFFFFFF | (long)Math.Round(dt.TimeOfDay.Ticks / 10000.0 * 0.3) << 32));
                    else
                    {
                        if (_kind == '2') W(BitConverter.GetBytes(dt.TimeOfDay.Ticks), 5);
                        W(BitConverter.GetBytes(days), 3);
                    }
                    break;
                case 'G':
                    o.WriteByte(16);
                    W((v is Guid g ? g : v is byte[] gb ? new Guid(gb) : Guid.Parse(Convert.ToString(v, Inv))).ToByteArray());
                    break;
                default:
                    var bytes = _kind == 'X' ? v as byte[] ?? (v is long lv ? BitConverter.GetBytes(lv).Reverse().ToArray() : Encoding.UTF8.GetBytes(Convert.ToString(v, Inv)))
                        : Encoding.Unicode.GetBytes(v is double dv ? dv.ToString("R", Inv) : v is DateTime dtv ? Fn.Canon(dtv) : v is Guid gv ? gv.ToString().ToUpperInvariant()
                            : v is bool bo ? (bo ? "1" : "0") : Convert.ToString(v, Inv));
                    W(BitConverter.GetBytes((long)bytes.Length));
                    if (bytes.Length > 0) { W(BitConverter.GetBytes(bytes.Length)); W(bytes); }
                    W(new byte[4]);
                    break;
            }
        }
    }

    /// <summary>Type of an RPC parameter as sent by SqlClient.</summary>
    internal struct TypeInfo
    {
        public int Type, Len, Scale;
        public string TSql;
    }

    /// <summary>Reads RPC requests: names, TYPE_INFO and parameter values as SQLite values.</summary>
    internal sealed class TdsReader
    {
        static readonly Encoding Ansi = Encoding.GetEncodings().Any(e => e.CodePage == 1251) ? Encoding.GetEncoding(1251) : Encoding.GetEncoding(28591);
        readonly byte[] _p;
        public int Pos;

        public TdsReader(byte[] p, int pos) { _p = p; Pos = pos; }

        public int U8() => _p[Pos++];
        public int U16() { Pos += 2; return BitConverter.ToUInt16(_p, Pos - 2); }
        int I32() { Pos += 4; return BitConverter.ToInt32(_p, Pos - 4); }
        byte[] Bytes(int n) { Pos += n; return _p.Skip(Pos - n).Take(n).ToArray(); }
        public string Str(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

        public TypeInfo TypeInfo()
        {
            var t = new TypeInfo { Type = U8() };
            switch (t.Type)
            {
                case 0x26: t.Len = U8(); t.TSql = t.Len == 1 ? "tinyint" : t.Len == 2 ? "smallint" : t.Len == 4 ? "int" : "bigint"; break;
                case 0x68: t.Len = U8(); t.TSql = "bit"; break;
                case 0x6D: t.Len = U8(); t.TSql = t.Len == 4 ? "real" : "float"; break;
                case 0x6E: t.Len = U8(); t.TSql = "money"; break;
                case 0x6F: t.Len = U8(); t.TSql = "datetime"; break;
                case 0x24: t.Len = U8(); t.TSql = "uniqueidentifier"; break;
                case 0x6A: case 0x6C: t.Len = U8(); t.TSql = "decimal(" + U8() + "," + (t.Scale = U8()) + ")"; break;
                case 0x28: t.TSql = "date"; break;
                case 0x2A: t.Scale = U8(); t.TSql = "datetime2"; break;
                case 0xA5: case 0xAD: t.Len = U16(); t.TSql = "varbinary"; break;
                // The parameter's collation bytes are skipped, so varchar text is decoded with the
                // fixed Ansi code page and not by that collation as SQL Server does.
                case 0xA7: case 0xAF: t.Len = U16(); Pos += 5; t.TSql = "varchar"; break;
                case 0xE7: case 0xEF: t.Len = U16(); Pos += 5; t.TSql = "nvarchar"; break;
                case 0x22: case 0x23: case 0x63: t.Len = I32(); Pos += t.Type == 0x22 ? 0 : 5; t.TSql = t.Type == 0x22 ? "varbinary" : t.Type == 0x23 ? "varchar" : "nvarchar"; break;
                case 0x1F: t.TSql = "nvarchar"; break;
                // Types such as time, datetimeoffset and table-valued parameters end up here,
                // though SQL Server accepts them.
                default: throw new TSqlException(8016, "Parameter type 0x" + t.Type.ToString("X2") + " is not supported by the stand-in.");
            }
            return t;
        }

        /// <summary>Value of a parameter: long, double, string, byte[] or null.</summary>
        public object Value(TypeInfo t)
        {
            int n = t.Type == 0x1F ? 0 : t.Type == 0x22 || t.Type == 0x23 || t.Type == 0x63 ? I32() : t.Type < 0x80 ? U8() : 1;
            if (n == 0 || n == -1) return null;
            switch (t.Type)
            {
                case 0x26: var ib = Bytes(n); return n == 1 ? ib[0] : n == 2 ? BitConverter.ToInt16(ib, 0) : n == 4 ? BitConverter.ToInt32(ib, 0) : BitConverter.ToInt64(ib, 0);
                case 0x68: return (long)U8();
                case 0x6D: return n == 4 ? BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
                case 0x6E: return n == 4 ? I32() / 10000.0 : ((long)I32() << 32 | (uint)I32()) / 10000.0;
                case 0x6F:
                    return Fn.Canon(n == 4 ? new DateTime(1900, 1, 1).AddDays(U16()).AddMinutes(U16()) : new DateTime(1900, 1, 1).AddDays(I32()).AddMilliseconds(Math.Round((uint)I32() / 0.3)));
                case 0x24: return new Guid(Bytes(16)).ToString().ToUpperInvariant();
                case 0x6A: case 0x6C:
                    bool negative = U8() == 0;
                    var mb = Bytes(n - 1).Concat(new byte[16]).ToArray();
                    return (double)new decimal(BitConverter.ToInt32(mb, 0), BitConverter.ToInt32(mb, 4), BitConverter.ToInt32(mb, 8), negative, (byte)t.Scale);
                case 0x28: case 0x2A:
                    var b = Bytes(n);
                    int timeLen = n - 3;
                    long time = 0;
                    for (int i = timeLen - 1; i >= 0; i--) time = time << 8 | b[i];
                    for (int i = t.Scale; i < 7 && timeLen > 0; i++) time *= 10;
                    return Fn.Canon(DateTime.MinValue.AddDays(b[timeLen] | b[timeLen + 1] << 8 | b[timeLen + 2] << 16).AddTicks(time));
                default:
                    byte[] data;
                    if (t.Type < 0xA0) data = Bytes(n);
                    else if (t.Len == 0xFFFF) data = Plp();
                    else data = (n = U16()) == 0xFFFF ? null : Bytes(n);
                    return data == null ? null : t.TSql == "varbinary" ? data : (object)(t.TSql == "varchar" ? Ansi : Encoding.Unicode).GetString(data);
            }
        }

        byte[] Plp()
        {
            Pos += 8;
            if (BitConverter.ToInt64(_p, Pos - 8) == -1) return null;
            var ms = new MemoryStream();
            for (int n; (n = I32()) != 0; ) ms.Write(Bytes(n), 0, n);
            return ms.ToArray();
        }
    }
}
