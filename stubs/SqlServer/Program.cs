// Stand-in for Microsoft SQL Server: a small TDS 7.4 server on 127.0.0.1 that hands every statement
// to SQLite (Microsoft.Data.Sqlite), one SQLite file per database name in the data folder.
// It serves what the shop's System.Data.SqlClient (Mono) sends: PRELOGIN (no encryption), LOGIN7
// (any user and password), SQL batches, sp_executesql and the stored procedures of PROCEDURE.sql.
// T-SQL is rewritten for SQLite in Tsql.cs.
// Start: dotnet SqlServer.dll --port 14330 --data <folder>
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
int port = 14330;
string data = "data";
for (int i = 0; i + 1 < args.Length; i += 2)
    if (args[i] == "--port") port = int.Parse(args[i + 1]);
    else if (args[i] == "--data") data = args[i + 1];
Directory.CreateDirectory(data);
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", data in " + Path.GetFullPath(data));
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Session(client, data).Run()) { IsBackground = true }.Start();
}

/// <summary>One client connection: TDS messages in, token streams out.</summary>
class Session
{
    readonly TcpClient client;
    readonly NetworkStream net;
    readonly string dataDir;
    int packetSize = 4096;
    Db db;

    public Session(TcpClient c, string dir) { client = c; net = c.GetStream(); dataDir = dir; }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, msg) = Read();
                if (msg == null) break;
                if (type == 0x12) { Send(PreLogin()); continue; }
                var o = new Tds();
                if ((status & 0x18) != 0) o.EnvChange(18, new byte[0]); // reset connection: the session keeps no state
                if (type == 0x10) Login(msg, o);
                else if (type == 0x01) Batch(msg, o);
                else if (type == 0x03) Rpc(msg, o);
                else if (type == 0x06) o.Done(0xFD, 0x20, 0, 0); // attention: acknowledge
                else continue;
                Send(o.ToArray());
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        finally { db?.Dispose(); client.Close(); }
    }

    (byte, byte, byte[]) Read()
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        byte type = 0, status = 0;
        for (bool first = true; ; first = false)
        {
            if (!Fill(h)) return (0, 0, null);
            var body = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Fill(body)) return (0, 0, null);
            if (first) { type = h[0]; status = h[1]; }
            ms.Write(body);
            if ((h[1] & 1) != 0) return (type, status, ms.ToArray());
        }
    }

    bool Fill(byte[] b)
    {
        for (int o = 0, r; o < b.Length; o += r)
            if ((r = net.Read(b, o, b.Length - o)) <= 0) return false;
        return true;
    }

    void Send(byte[] p)
    {
        int off = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(packetSize - 8, p.Length - off);
            net.Write(new byte[] { 4, (byte)(off + n == p.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
            net.Write(p, off, n);
            off += n;
        } while (off < p.Length);
    }

    static byte[] PreLogin()
    {
        byte[] ids = { 0, 1, 2, 4 }; // VERSION, ENCRYPTION, INSTOPT, MARS
        byte[][] vals = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } }; // ENCRYPT_NOT_SUP
        var ms = new MemoryStream();
        int off = ids.Length * 5 + 1;
        for (int i = 0; i < ids.Length; off += vals[i].Length, i++)
            ms.Write(new byte[] { ids[i], (byte)(off >> 8), (byte)off, 0, (byte)vals[i].Length });
        ms.WriteByte(0xFF);
        foreach (var v in vals) ms.Write(v);
        return ms.ToArray();
    }

    void Login(byte[] m, Tds o)
    {
        int size = BitConverter.ToInt32(m, 8);
        string dbName = Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 68), BitConverter.ToUInt16(m, 70) * 2);
        if (dbName == "") dbName = "master";
        // Any database name is accepted and mapped to its own file. SQL Server itself fails the
        // login when the named database does not exist.
        db = new Db(Path.Combine(dataDir, dbName + ".db"));
        o.EnvChange(1, dbName, "master");
        o.EnvChange(7, Tds.Collation);
        o.Sized(0xAD, () =>
        {
            o.W.Write((byte)1);
            o.W.Write(new byte[] { 0x74, 0, 0, 4 });
            o.BVar("Microsoft SQL Server");
            o.W.Write(new byte[] { 11, 0, 0, 0 });
        });
        if (size >= 512) { o.EnvChange(4, size.ToString(), packetSize.ToString()); packetSize = size; }
        o.Done(0xFD, 0, 0, 0);
    }

    void Batch(byte[] m, Tds o)
    {
        int h = BitConverter.ToInt32(m, 0); // ALL_HEADERS
        string sql = Encoding.Unicode.GetString(m, h, m.Length - h);
        try
        {
            db.Run(sql, null, r => o.Result(r, 0xFD));
            o.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e) { o.Error(e.Message); o.Done(0xFD, 2, 0, 0); }
    }

    void Rpc(byte[] m, Tds o)
    {
        var r = new BinaryReader(new MemoryStream(m));
        r.BaseStream.Position = r.ReadInt32(); // ALL_HEADERS
        int len = r.ReadUInt16();
        // Only procedure id 10, sp_executesql, is recognised by number. Others, such as sp_prepare
        // or sp_execute, which SQL Server accepts, become "?" here.
        string proc = len == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "?") : Encoding.Unicode.GetString(r.ReadBytes(len * 2));
        r.ReadUInt16(); // option flags
        var names = new List<string>();
        var vals = new List<object>();
        while (r.BaseStream.Position < m.Length)
        {
            names.Add(Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2)));
            r.ReadByte(); // status flags
            vals.Add(Value(r));
        }
        try
        {
            var pars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            bool exec = proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
            for (int i = exec ? 2 : 0; i < names.Count; i++) pars[names[i]] = vals[i];
            if (exec) db.Run((string)vals[0], pars, x => o.Result(x, 0xFF));
            else db.Call(proc, pars, x => o.Result(x, 0xFF));
            // The return status is always 0 here, while SQL Server sends the value the procedure
            // returned.
            o.W.Write((byte)0x79); // RETURNSTATUS 0
            o.W.Write(0);
            o.Done(0xFE, 0, 0, 0);
        }
        catch (Exception e) { o.Error(e.Message); o.Done(0xFE, 2, 0, 0); }
    }

    /// <summary>Reads one RPC parameter (TYPE_INFO and value) as the value SQLite gets bound.</summary>
    static object Value(BinaryReader r)
    {
        byte t = r.ReadByte();
        switch (t)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: // INTN BITN FLTN MONEYN DATETIMN
                {
                    r.ReadByte();
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    var b = r.ReadBytes(n);
                    if (t == 0x26) return n == 8 ? BitConverter.ToInt64(b) : n == 4 ? BitConverter.ToInt32(b) : n == 2 ? BitConverter.ToInt16(b) : (long)b[0];
                    if (t == 0x68) return (long)b[0];
                    if (t == 0x6D) return n == 8 ? BitConverter.ToDouble(b) : BitConverter.ToSingle(b);
                    if (t == 0x6E) return (n == 8 ? (long)BitConverter.ToInt32(b) << 32 | BitConverter.ToUInt32(b, 4) : BitConverter.ToInt32(b)) / 10000.0;
                    var d = n == 8
                        ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3))
                        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return Db.DateText(d);
                }
            case 0x6A: case 0x6C: // DECIMALN NUMERICN
                {
                    r.ReadBytes(2);
                    int scale = r.ReadByte(), n = r.ReadByte();
                    if (n == 0) return null;
                    int sign = r.ReadByte() == 1 ? 1 : -1;
                    return sign * (double)new BigInteger(r.ReadBytes(n - 1), true) / Math.Pow(10, scale);
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: // varchar char nvarchar nchar
                {
                    int max = r.ReadUInt16();
                    r.ReadBytes(5); // collation
                    byte[] b;
                    if (max == 0xFFFF) b = Plp(r);
                    else { int n = r.ReadUInt16(); b = n == 0xFFFF ? null : r.ReadBytes(n); }
                    return b == null ? null : (t == 0xE7 || t == 0xEF ? Encoding.Unicode : Encoding.GetEncoding(936)).GetString(b);
                }
            case 0x23: case 0x63: // text ntext
                {
                    r.ReadInt32();
                    r.ReadBytes(5);
                    int n = r.ReadInt32();
                    return n == -1 ? null : (t == 0x63 ? Encoding.Unicode : Encoding.GetEncoding(936)).GetString(r.ReadBytes(n));
                }
            // Parameter types outside this list fail the call. SQL Server accepts them, for
            // example varbinary, uniqueidentifier or datetime2.
            default: throw new Exception("stand-in: parameter type 0x" + t.ToString("X2") + " not supported");
        }
    }

    static byte[] Plp(BinaryReader r)
    {
        if (r.ReadUInt64() == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (int n; (n = r.ReadInt32()) != 0;) ms.Write(r.ReadBytes(n));
        return ms.ToArray();
    }
}

/// <summary>A token stream being written.</summary>
class Tds
{
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // LCID 0x0804 (code page 936), case-insensitive
    readonly MemoryStream ms = new();
    public readonly BinaryWriter W;
    public Tds() { W = new BinaryWriter(ms); }
    public byte[] ToArray() => ms.ToArray();

    public void BVar(string s) { W.Write((byte)s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }

    public void Sized(byte token, Action body)
    {
        W.Write(token);
        long p = ms.Position;
        W.Write((ushort)0);
        body();
        long e = ms.Position;
        ms.Position = p;
        W.Write((ushort)(e - p - 2));
        ms.Position = e;
    }

    public void EnvChange(byte type, string nv, string ov) => Sized(0xE3, () => { W.Write(type); BVar(nv); BVar(ov); });
    public void EnvChange(byte type, byte[] nv) => Sized(0xE3, () => { W.Write(type); W.Write((byte)nv.Length); W.Write(nv); W.Write((byte)0); });
    public void Done(byte token, ushort status, ushort cmd, long count) { W.Write(token); W.Write(status); W.Write(cmd); W.Write(count); }

    public void Error(string msg) => Sized(0xAA, () =>
    {
        W.Write(50000);
        W.Write((byte)1);
        W.Write((byte)16);
        W.Write((ushort)msg.Length);
        W.Write(Encoding.Unicode.GetBytes(msg));
        BVar("SqlServer");
        BVar("");
        W.Write(1);
    });

    /// <summary>COLMETADATA and ROWs of a query, then DONE (or DONEINPROC) with its row count.</summary>
    public void Result(Result r, byte done)
    {
        if (r.Names != null)
        {
            W.Write((byte)0x81);
            W.Write((ushort)r.Names.Length);
            for (int i = 0; i < r.Names.Length; i++)
            {
                W.Write(0u);
                W.Write((ushort)1); // nullable
                switch (r.Types[i])
                {
                    case "int": W.Write(new byte[] { 0x26, 4 }); break;
                    case "bigint": W.Write(new byte[] { 0x26, 8 }); break;
                    case "bit": W.Write(new byte[] { 0x68, 1 }); break;
                    case "float": W.Write(new byte[] { 0x6D, 8 }); break;
                    case "money": W.Write(new byte[] { 0x6E, 8 }); break;
                    case "decimal": W.Write(new byte[] { 0x6A, 17, 38, (byte)r.Scales[i] }); break;
                    case "datetime": W.Write(new byte[] { 0x6F, 8 }); break;
                    // Any other column type is described as nvarchar(max), where SQL Server would
                    // report the column's own type, such as varchar or uniqueidentifier.
                    default: W.Write((byte)0xE7); W.Write((ushort)0xFFFF); W.Write(Collation); break; // nvarchar(max)
                }
                BVar(r.Names[i]);
            }
            foreach (var row in r.Rows)
            {
                W.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++) Cell(r.Types[i], row[i], r.Scales[i]);
            }
        }
        Done(done, (ushort)(r.Count >= 0 ? 0x11 : 0x01), r.Cmd, Math.Max(r.Count, 0));
    }

    void Cell(string type, object v, int scale)
    {
        DateTime d = default;
        if (v == null || type == "datetime" && !Db.TryDate(v, out d))
        {
            if (type is "int" or "bigint" or "bit" or "float" or "money" or "decimal" or "datetime") W.Write((byte)0);
            else W.Write(ulong.MaxValue);
            return;
        }
        switch (type)
        {
            case "int": W.Write((byte)4); W.Write((int)Db.ToNum(v)); break;
            case "bigint": W.Write((byte)8); W.Write((long)Db.ToNum(v)); break;
            case "bit": W.Write((byte)1); W.Write((byte)(Db.ToNum(v) != 0 ? 1 : 0)); break;
            case "float": W.Write((byte)8); W.Write(Db.ToNum(v)); break;
            case "money":
                long m = (long)Math.Round((decimal)Db.ToNum(v) * 10000m);
                W.Write((byte)8); W.Write((int)(m >> 32)); W.Write((uint)m);
                break;
            case "decimal":
                decimal x = Math.Round((decimal)Db.ToNum(v), scale);
                var mag = new BigInteger(Math.Abs(x) * (decimal)Math.Pow(10, scale)).ToByteArray(true);
                W.Write((byte)17); W.Write((byte)(x < 0 ? 0 : 1)); W.Write(mag); W.Write(new byte[16 - mag.Length]);
                break;
            case "datetime":
                W.Write((byte)8);
                W.Write((d.Date - new DateTime(1900, 1, 1)).Days);
                W.Write((uint)Math.Min(25919999, Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3)));
                break;
            default:
                var b = Encoding.Unicode.GetBytes(v is double f ? f.ToString(CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture));
                W.Write((ulong)b.Length);
                if (b.Length > 0) { W.Write(b.Length); W.Write(b); }
                W.Write(0);
                break;
        }
    }
}
