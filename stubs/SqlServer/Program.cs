// Stand-in for SQL Server (which can't be had here): a small TDS 7.4 server for the program's
// System.Data.SqlClient calls. It accepts the login, runs each RPC (stored-procedure call) as the
// PostgreSQL function of the same name with the same parameter names (without the @), and returns
// the function's rows as a result set (none for a void function) and errors as SQL errors.
// Settings (environment): TDS_PORT (1433), PG_HOST (127.0.0.1), PG_PORT (55432), PG_USER (postgres).
// The database is the one named in the connection string.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

/// <summary>
/// Listens on loopback, runs each connection's TdsSession on a background thread, and turns each
/// RPC into a call of the PostgreSQL function of that name through Npgsql, sending its rows back as
/// TDS tokens. Unlike SQL Server, it offers no encryption, reads no password, and answers anything
/// but prelogin, login, RPC and attention with an error.
/// </summary>
static class Program
{
    static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) is { Length: > 0 } v ? v : fallback;

    static void Main()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(Setting("TDS_PORT", "1433")));
        listener.Start();
        Console.WriteLine("TDS stand-in listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new TdsSession(client).Run()) { IsBackground = true }.Start();
        }
    }

    public static string PgConnectionString(string database) => new NpgsqlConnectionStringBuilder
    {
        Host = Setting("PG_HOST", "127.0.0.1"),
        Port = int.Parse(Setting("PG_PORT", "55432")),
        Username = Setting("PG_USER", "postgres"),
        Database = database,
    }.ConnectionString;
}

class TdsSession
{
    // Latin1_General_CI_AS: LCID 0x0409, sort id 52; code page 1252 for Char/VarChar values.
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly Encoding Ansi = Encoding.GetEncoding(1252);
    readonly TcpClient client;
    readonly Stream stream;
    NpgsqlConnection pg;
    int packetSize = 4096;
    byte packetId;

    public TdsSession(TcpClient c) { client = c; stream = c.GetStream(); }

    public void Run()
    {
        try
        {
            while (ReadMessage(out byte type, out byte[] msg))
            {
                var reply = new MemoryStream();
                var w = new BinaryWriter(reply, Encoding.Unicode);
                switch (type)
                {
                    case 0x12: // PRELOGIN: VERSION and ENCRYPTION = NOT_SUP
                        w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 7, 0xD0, 0, 0, 2 });
                        break;
                    case 0x10: Login(msg, w); break;
                    case 0x03: Rpc(msg, w); break;
                    case 0x06: Done(w, 0xFD, 0x0020, 0, 0); break; // attention: acknowledge
                    default:
                        Error(w, "Only stored-procedure calls are supported by this stand-in.");
                        Done(w, 0xFD, 0x0002, 0, 0);
                        break;
                }
                Send(reply.ToArray());
            }
        }
        catch (IOException) { }
        finally { pg?.Dispose(); client.Close(); }
    }

    bool ReadMessage(out byte type, out byte[] msg)
    {
        var all = new MemoryStream();
        type = 0; msg = null;
        byte status;
        do
        {
            var head = new byte[8];
            if (!ReadFully(head)) return false;
            type = head[0]; status = head[1];
            var body = new byte[(head[2] << 8 | head[3]) - 8];
            if (!ReadFully(body)) return false;
            all.Write(body);
        } while ((status & 1) == 0);
        msg = all.ToArray();
        return true;
    }

    bool ReadFully(byte[] buf)
    {
        for (int n = 0, r; n < buf.Length; n += r)
            if ((r = stream.Read(buf, n, buf.Length - n)) == 0) return false;
        return true;
    }

    void Send(byte[] data)
    {
        int chunk = packetSize - 8, off = 0;
        do
        {
            int len = Math.Min(chunk, data.Length - off);
            bool last = off + len == data.Length;
            var head = new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((len + 8) >> 8), (byte)(len + 8), 0, 0, ++packetId, 0 };
            stream.Write(head);
            stream.Write(data, off, len);
            off += len;
        } while (off < data.Length);
        stream.Flush();
    }

    static string LoginString(byte[] m, int at) =>
        Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);

    void Login(byte[] m, BinaryWriter w)
    {
        packetSize = Math.Clamp(BitConverter.ToInt32(m, 8), 512, 32767);
        string database = LoginString(m, 68);
        try
        {
            pg = new NpgsqlConnection(Program.PgConnectionString(database));
            pg.Open();
        }
        catch (Exception e)
        {
            // Any failure to open the PostgreSQL connection becomes error 18456; the login's user
            // name and password are never read, whereas SQL Server refuses a wrong password.
            Error(w, "Login failed: " + e.Message, 18456, 14);
            Done(w, 0xFD, 0x0002, 0, 0);
            return;
        }
        w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * (database.Length + 6)));
        w.Write((byte)1); BVarChar(w, database); BVarChar(w, "master");
        w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
        const string prog = "Microsoft SQL Server";
        w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + 2 * prog.Length + 4));
        w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 }); BVarChar(w, prog); w.Write(new byte[] { 15, 0, 7, 0xD0 });
        Done(w, 0xFD, 0, 0, 0);
    }

    void Rpc(byte[] m, BinaryWriter w)
    {
        string proc = "";
        try
        {
            var r = new BinaryReader(new MemoryStream(m), Encoding.Unicode);
            r.BaseStream.Position = r.ReadUInt32(); // ALL_HEADERS
            int nameLen = r.ReadUInt16();
            // Procedure ids are refused here, though SQL Server accepts a procedure named by id.
            if (nameLen == 0xFFFF) throw new NotSupportedException("Procedure ids are not supported.");
            proc = Encoding.Unicode.GetString(r.ReadBytes(nameLen * 2));
            r.ReadUInt16(); // option flags
            var args = new List<string>();
            using var cmd = new NpgsqlCommand { Connection = pg };
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2)).TrimStart('@');
                byte status = r.ReadByte();
                var (value, type) = ReadValue(r);
                // The output-parameter bit of the status is never looked at and no RETURNVALUE
                // token is written, so no output value reaches the client, unlike SQL Server.
                if ((status & 0x02) != 0) continue; // no value given: the function's default applies
                cmd.Parameters.Add(new NpgsqlParameter { Value = value, NpgsqlDbType = type });
                args.Add(Quote(name) + " => $" + cmd.Parameters.Count);
            }
            cmd.CommandText = "SELECT * FROM " + Quote(proc) + "(" + string.Join(", ", args) + ")";
            using var reader = cmd.ExecuteReader();
            if (reader.FieldCount == 1 && reader.GetDataTypeName(0) == "void")
            {
                // The return status is always 0, or -6 after an error, not the procedure's RETURN
                // value as SQL Server sends it.
                w.Write((byte)0x79); w.Write(0);
                Done(w, 0xFE, 0, 0xE0, 0);
                return;
            }
            long rows = ResultSet(reader, w);
            Done(w, 0xFF, 0x0011, 0xC1, rows);
            w.Write((byte)0x79); w.Write(0);
            Done(w, 0xFE, 0, 0xE0, 0);
        }
        catch (Exception e)
        {
            w.BaseStream.SetLength(0);
            // Every error is number 50000, class 16, not the number and severity SQL Server would
            // give.
            Error(w, (e as Npgsql.PostgresException)?.MessageText ?? e.Message, 50000, 16, proc);
            w.Write((byte)0x79); w.Write(-6);
            Done(w, 0xFE, 0x0002, 0xE0, 0);
        }
    }

    static string Quote(string identifier) => "\"" + identifier.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

    static (object, NpgsqlDbType) ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26: // INTN
            {
                r.ReadByte();
                int len = r.ReadByte();
                object v = len switch { 0 => DBNull.Value, 1 => (int)r.ReadByte(), 2 => (int)r.ReadInt16(), 4 => r.ReadInt32(), _ => r.ReadInt64() };
                return (v, len == 8 ? NpgsqlDbType.Bigint : NpgsqlDbType.Integer);
            }
            case 0x68: // BITN
                r.ReadByte();
                return (r.ReadByte() == 0 ? DBNull.Value : (object)(r.ReadByte() != 0), NpgsqlDbType.Boolean);
            case 0x6D: // FLTN
            {
                r.ReadByte();
                int len = r.ReadByte();
                return (len == 0 ? DBNull.Value : (object)(len == 4 ? r.ReadSingle() : r.ReadDouble()), NpgsqlDbType.Double);
            }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: // VARCHAR, CHAR, NVARCHAR, NCHAR
            {
                // (max) strings are refused here, and so is any parameter type not listed, though
                // SQL Server takes them.
                if (r.ReadUInt16() == 0xFFFF) throw new NotSupportedException("(max) parameters are not supported.");
                r.ReadBytes(5);
                int len = r.ReadUInt16();
                if (len == 0xFFFF) return (DBNull.Value, NpgsqlDbType.Text);
                var bytes = r.ReadBytes(len);
                return ((type == 0xE7 || type == 0xEF ? Encoding.Unicode : Ansi).GetString(bytes), NpgsqlDbType.Text);
            }
            default:
                throw new NotSupportedException($"Parameter type 0x{type:X2} is not supported.");
        }
    }

    static long ResultSet(NpgsqlDataReader reader, BinaryWriter w)
    {
        int n = reader.FieldCount;
        var kinds = new char[n];
        w.Write((byte)0x81); w.Write((ushort)n);
        for (int i = 0; i < n; i++)
        {
            var t = reader.GetFieldType(i);
            w.Write(0); w.Write((ushort)0x0009); // user type; flags: nullable
            if (t == typeof(int) || t == typeof(short)) { kinds[i] = 'i'; w.Write(new byte[] { 0x26, 4 }); }
            else if (t == typeof(long)) { kinds[i] = 'l'; w.Write(new byte[] { 0x26, 8 }); }
            else if (t == typeof(bool)) { kinds[i] = 'b'; w.Write(new byte[] { 0x68, 1 }); }
            else if (t == typeof(double) || t == typeof(float) || t == typeof(decimal)) { kinds[i] = 'f'; w.Write(new byte[] { 0x6D, 8 }); }
            else if (t == typeof(DateTime)) { kinds[i] = 'd'; w.Write(new byte[] { 0x6F, 8 }); }
            else { kinds[i] = 's'; w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(Collation); }
            BVarChar(w, reader.GetName(i));
        }
        long rows = 0;
        while (reader.Read())
        {
            rows++;
            w.Write((byte)0xD1);
            for (int i = 0; i < n; i++)
            {
                bool isNull = reader.IsDBNull(i);
                switch (kinds[i])
                {
                    case 'i': if (isNull) w.Write((byte)0); else { w.Write((byte)4); w.Write(Convert.ToInt32(reader.GetValue(i))); } break;
                    case 'l': if (isNull) w.Write((byte)0); else { w.Write((byte)8); w.Write(reader.GetInt64(i)); } break;
                    case 'b': if (isNull) w.Write((byte)0); else { w.Write((byte)1); w.Write(reader.GetBoolean(i)); } break;
                    case 'f': if (isNull) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToDouble(reader.GetValue(i))); } break;
                    case 'd':
                        if (isNull) { w.Write((byte)0); break; }
                        var d = reader.GetDateTime(i);
                        w.Write((byte)8); w.Write((int)(d.Date - new DateTime(1900, 1, 1)).TotalDays);
                        w.Write((uint)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                        break;
                    default:
                        if (isNull) { w.Write((ushort)0xFFFF); break; }
                        var s = Convert.ToString(reader.GetValue(i));
                        // A longer string fails the whole call here, where SQL Server would send
                        // it.
                        if (s.Length > 4000) throw new InvalidOperationException("Column " + reader.GetName(i) + " holds more than 4000 characters.");
                        w.Write((ushort)(s.Length * 2)); w.Write(Encoding.Unicode.GetBytes(s));
                        break;
                }
            }
        }
        return rows;
    }

    static void BVarChar(BinaryWriter w, string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    static void Done(BinaryWriter w, byte token, ushort status, ushort curCmd, long rows)
    {
        w.Write(token); w.Write(status); w.Write(curCmd); w.Write(rows);
    }

    static void Error(BinaryWriter w, string message, int number = 50000, byte cls = 16, string proc = "")
    {
        const string server = "sqlserver-standin";
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + proc.Length * 2 + 4));
        w.Write(number); w.Write((byte)1); w.Write(cls);
        w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(w, server); BVarChar(w, proc);
        w.Write(1);
    }
}
