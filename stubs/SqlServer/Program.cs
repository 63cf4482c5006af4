// Stands in for SQL Server on this machine: a small TDS 7.4 server on 127.0.0.1:1433 that runs the
// project's T-SQL on in-memory SQLite databases. Any login is accepted (sign-in isn't rebuilt).
// Usage: SqlServer FOLDER...; each X.sql or X.<anything>.sql in the folders is run, in that order,
// into database X.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

var files = args.SelectMany(d => Directory.GetFiles(d, "*.sql").OrderBy(f => Path.GetFileNameWithoutExtension(f), StringComparer.Ordinal)).ToList();
var keep = files.Select(f => Path.GetFileName(f).Split('.')[0]).Distinct().ToDictionary(d => d, Open);
foreach (var f in files)
    Run(Path.GetFileName(f).Split('.')[0], File.ReadAllText(f));
// Dates are kept as 'yyyy-MM-dd HH:mm:ss.fff' text, so that BETWEEN compares them.
foreach (var db in keep.Keys)
    foreach (var set in Run(db, "select m.name, p.name from sqlite_master m, pragma_table_info(m.name) p where m.type = 'table' and p.type like '%date%'").Sets)
        foreach (var r in set.Rows)
            Run(db, $"update [{r[0]}] set [{r[1]}] = coalesce(strftime('%Y-%m-%d %H:%M:%f', [{r[1]}]), [{r[1]}])");
var listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
Console.WriteLine("listening on 127.0.0.1:1433");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => Serve(client)).Start();
}

SqliteConnection Open(string db)
{
    // Each database lives only in memory, so everything loaded or written is lost when the process
    // ends, unlike SQL Server, which keeps its databases on disk; the connection held in keep is
    // what keeps each one alive between batches.
    var c = new SqliteConnection($"Data Source={db};Mode=Memory;Cache=Shared;Pooling=False");
    c.Open();
    return c;
}

(List<(string[] Names, List<object[]> Rows)> Sets, int Count) Run(string db, string sql)
{
    using var c = Open(db);
    // Another database is attached where the batch names it, as in [RMM5].dbo.KitchPOSH, so that
    // a bare table name is looked up in the login's database alone.
    foreach (var other in keep.Keys.Where(k => k != db && Regex.IsMatch(sql, $@"\[?\b{k}\]?\.\[?dbo\b", RegexOptions.IgnoreCase)))
        new SqliteCommand($"attach 'file:{other}?mode=memory&cache=shared' as [{other}]", c).ExecuteNonQuery();
    // SQL Server's MONTH gives an int; as text it also equals a literal such as '3'.
    c.CreateFunction("MONTH", (string d) => DateTime.Parse(d, CultureInfo.InvariantCulture).Month.ToString());
    using var r = new SqliteCommand(Rewrite(sql), c).ExecuteReader();
    var sets = new List<(string[], List<object[]>)>();
    do
    {
        if (r.FieldCount == 0) continue;
        var rows = new List<object[]>();
        while (r.Read())
        {
            var row = new object[r.FieldCount];
            r.GetValues(row);
            rows.Add(row);
        }
        sets.Add((Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToArray(), rows));
    } while (r.NextResult());
    return (sets, r.RecordsAffected);
}

// Rewrites the T-SQL that the project sends into SQLite's dialect.
static string Rewrite(string sql)
{
    var s = Regex.Replace(sql, @"\[dbo\]\.|\bdbo\.", "", RegexOptions.IgnoreCase);
    for (Match m; (m = Regex.Match(s, @"\bconvert\s*\(\s*numeric\s*\(\s*\d+\s*,\s*(\d+)\s*\)\s*,", RegexOptions.IgnoreCase)).Success;)
    {
        int i = m.Index + m.Length, depth = 0, comma = -1;
        for (; depth > 0 || s[i] != ')'; i++)
            if (s[i] == '(') depth++;
            else if (s[i] == ')') depth--;
            else if (s[i] == ',' && depth == 0 && comma < 0) comma = i;
        var expr = s.Substring(m.Index + m.Length, (comma < 0 ? i : comma) - m.Index - m.Length);
        s = s.Substring(0, m.Index) + $"round({expr}, {m.Groups[1].Value})" + s.Substring(i + 1);
    }
    s = Regex.Replace(s, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
    s = Regex.Replace(s, @"\bdeclare\s+@(\w+)\s+table\b", "create temp table $1", RegexOptions.IgnoreCase);
    s = Regex.Replace(s, @"\bdeclare\s+@\w+\s+\w+(\s*\(\d+\))?", "", RegexOptions.IgnoreCase);
    s = Regex.Replace(s, @"@(\w+)", "$1");
    // Statements follow each other with no ';': end one before each statement keyword at the top
    // level, but for the select of an insert.
    int level = 0;
    bool insert = false;
    return Regex.Replace(s, @"'(?:[^']|'')*'|[();]|\b(select|insert|update|delete|create|values)\b", t =>
    {
        var word = t.Value.ToLowerInvariant();
        if (word == "(") level++;
        else if (word == ")") level--;
        else if (word == ";" || word == "values") insert = false;
        else if (t.Groups[1].Success && level == 0)
        {
            bool part = insert && word == "select";
            insert = word == "insert";
            if (!part) return ";" + t.Value;
        }
        return t.Value;
    }, RegexOptions.IgnoreCase);
}

void Serve(TcpClient client)
{
    using var stream = client.GetStream();
    string db = null;
    int size = 4096;
    try
    {
        while (true)
        {
            var (type, data) = Receive(stream);
            if (type == 18)
                Send(stream, size, new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2, 0, 0 });
            else if (type == 16)
            {
                size = BitConverter.ToInt32(data, 8);
                db = Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, 68), 2 * BitConverter.ToUInt16(data, 70));
                var ack = new MemoryStream();
                var w = new BinaryWriter(ack);
                w.Write((byte)1);
                w.Write(new byte[] { 0x74, 0, 0, 4 });
                Name(w, "SqlServer stand-in");
                w.Write(new byte[] { 16, 0, 0, 0 });
                var reply = new MemoryStream();
                w = new BinaryWriter(reply);
                w.Write((byte)0xAD);
                w.Write((ushort)ack.Length);
                w.Write(ack.ToArray());
                Done(w, 0, 0);
                Send(stream, size, reply.ToArray());
            }
            else if (type == 1)
                Send(stream, size, Batch(db, Encoding.Unicode.GetString(data, BitConverter.ToInt32(data, 0), data.Length - BitConverter.ToInt32(data, 0))));
            else if (type == 6)
            {
                var reply = new MemoryStream();
                Done(new BinaryWriter(reply), 0x20, 0);
                Send(stream, size, reply.ToArray());
            }
        }
    }
    catch (EndOfStreamException) { }
    catch (IOException) { }
}

byte[] Batch(string db, string sql)
{
    var reply = new MemoryStream();
    var w = new BinaryWriter(reply);
    try
    {
        var (sets, count) = Run(db, sql);
        foreach (var (names, rows) in sets)
        {
            // Each column's type follows its values: text, else float, else int or bigint.
            var types = names.Select((_, i) => rows.Any(r => r[i] is string) ? 0xE7
                : rows.Any(r => r[i] is double) ? 0x6D
                : rows.Any(r => r[i] is long v && (v < int.MinValue || v > int.MaxValue)) ? 8
                : rows.Any(r => r[i] is long) ? 4 : 0xE7).ToArray();
            w.Write((byte)0x81);
            w.Write((ushort)names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                w.Write(0);
                w.Write((ushort)1);
                if (types[i] == 0xE7) w.Write(new byte[] { 0xE7, 0x40, 0x1F, 9, 4, 0xD0, 0, 0x34 });
                else if (types[i] == 0x6D) w.Write(new byte[] { 0x6D, 8 });
                else w.Write(new byte[] { 0x26, (byte)types[i] });
                Name(w, names[i]);
            }
            foreach (var row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < names.Length; i++)
                {
                    var v = row[i];
                    if (types[i] == 0xE7 && v is DBNull) w.Write((ushort)0xFFFF);
                    else if (types[i] == 0xE7)
                    {
                        var text = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                        w.Write((ushort)text.Length);
                        w.Write(text);
                    }
                    else if (v is DBNull) w.Write((byte)0);
                    else if (types[i] == 0x6D) { w.Write((byte)8); w.Write(Convert.ToDouble(v)); }
                    else if (types[i] == 8) { w.Write((byte)8); w.Write((long)v); }
                    else { w.Write((byte)4); w.Write((int)(long)v); }
                }
            }
            Done(w, 0x11, rows.Count);
        }
        Done(w, 0x10, count);
    }
    catch (Exception e)
    {
        // A failure throws away any result sets already written, so the client sees only the
        // error, whereas SQL Server would still send the results of the statements that ran before
        // the failing one.
        reply.SetLength(0);
        var msg = Encoding.Unicode.GetBytes(e.Message);
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + msg.Length + 1 + 1 + 4));
        // Every failure carries this same number and SQLite's message text, not SQL Server's own
        // error number and wording.
        w.Write(50000);
        w.Write((byte)1);
        w.Write((byte)16);
        w.Write((ushort)(msg.Length / 2));
        w.Write(msg);
        w.Write((byte)0);
        w.Write((byte)0);
        w.Write(1);
        Done(w, 0x02, 0);
    }
    return reply.ToArray();
}

static void Name(BinaryWriter w, string name)
{
    w.Write((byte)name.Length);
    w.Write(Encoding.Unicode.GetBytes(name));
}

static void Done(BinaryWriter w, int status, long count)
{
    w.Write((byte)0xFD);
    w.Write((ushort)status);
    w.Write((ushort)0);
    w.Write(count);
}

// A message may span several packets: their payloads are joined up to the one marked last.
static (int, byte[]) Receive(Stream s)
{
    var data = new MemoryStream();
    var head = new byte[8];
    do
    {
        s.ReadExactly(head);
        var payload = new byte[(head[2] << 8 | head[3]) - 8];
        s.ReadExactly(payload);
        data.Write(payload);
    } while ((head[1] & 1) == 0);
    return (head[0], data.ToArray());
}

// Replies are split at the packet size that the client asked for.
static void Send(Stream s, int size, byte[] data)
{
    byte id = 1;
    for (int at = 0; at == 0 || at < data.Length; at += size - 8)
    {
        int n = Math.Min(size - 8, data.Length - at);
        bool last = at + n >= data.Length;
        s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
        s.Write(data, at, n);
    }
}
