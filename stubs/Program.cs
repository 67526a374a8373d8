// SQL Server stand-in: speaks the part of TDS that Mono's SqlClient uses for stored procedures
// (pre-login without encryption, login, RPC with NVARCHAR parameters) and hands each call on to
// MariaDB as a call of the procedure of that name. The login is not checked.
// Settings: TDS_PORT (default 1433), MARIADB (MySqlConnector connection string).
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

int port = int.Parse(Environment.GetEnvironmentVariable("TDS_PORT") ?? "1433");
string mariaDb = Environment.GetEnvironmentVariable("MARIADB")
    ?? "Server=/run/mysqld/mysqld.sock;Protocol=Unix;User ID=campus;Password=campus";
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Tds.Serve(client, mariaDb));
}

static class Tds
{
    public static void Serve(TcpClient client, string mariaDb)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            try
            {
                while (ReadMessage(stream) is var (type, message) && message != null)
                {
                    // Only pre-login, login and RPC messages are answered; any other type, such as
                    // a SQL batch (0x01), gets no reply, whereas SQL Server answers batches.
                    if (type == 0x12) Send(stream, PreLoginReply());
                    else if (type == 0x10) Send(stream, LoginReply());
                    else if (type == 0x03) Send(stream, Rpc(message, mariaDb));
                }
            }
            catch (IOException) { }
        }
    }

    // A message may span packets; the last one has status bit 0x01.
    static (byte, byte[]) ReadMessage(Stream stream)
    {
        var message = new MemoryStream();
        byte type = 0;
        var header = new byte[8];
        while (true)
        {
            if (!ReadExactly(stream, header)) return (0, null);
            type = header[0];
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(stream, body)) return (0, null);
            message.Write(body);
            if ((header[1] & 0x01) != 0) return (type, message.ToArray());
        }
    }

    static bool ReadExactly(Stream stream, byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
        return true;
    }

    static void Send(Stream stream, byte[] payload)
    {
        const int max = 4096 - 8;
        byte packetId = 1;
        for (int offset = 0; offset == 0 || offset < payload.Length; offset += max)
        {
            int length = Math.Min(max, payload.Length - offset);
            bool last = offset + length >= payload.Length;
            stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 });
            stream.Write(payload, offset, length);
        }
    }

    static byte[] PreLoginReply()
    {
        // Options VERSION, ENCRYPTION (2: not supported), INSTOPT, THREADID (empty), MARS, then 0xFF.
        var options = new (byte token, byte[] data)[] { (0, new byte[] { 15, 0, 0, 0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 }) };
        var table = new MemoryStream();
        var data = new MemoryStream();
        int offset = options.Length * 5 + 1;
        foreach (var (token, value) in options)
        {
            table.Write(new byte[] { token, (byte)(offset >> 8), (byte)offset, 0, (byte)value.Length });
            data.Write(value);
            offset += value.Length;
        }
        table.WriteByte(0xFF);
        table.Write(data.ToArray());
        return table.ToArray();
    }

    static byte[] LoginReply()
    {
        var w = new BinaryWriter(new MemoryStream());
        var program = Encoding.Unicode.GetBytes("stand-in");
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + 1 + program.Length + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0, 0, 0x04 });
        w.Write((byte)(program.Length / 2));
        w.Write(program);
        w.Write(new byte[] { 15, 0, 0, 0 });
        // ENVCHANGE type 7: the SQL collation, which SqlClient writes with each NVARCHAR parameter.
        w.Write(new byte[] { 0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });
        Done(w, 0xFD, 0, 0, 0);
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static byte[] Rpc(byte[] message, string mariaDb)
    {
        var r = new BinaryReader(new MemoryStream(message));
        r.BaseStream.Position = r.ReadInt32();
        // The procedure is taken only by name; a numeric procedure id, which SQL Server also
        // accepts in an RPC, is not read here.
        string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2));
        r.ReadUInt16();
        var w = new BinaryWriter(new MemoryStream());
        try
        {
            // db..proc runs proc in database db; a plain name runs in MELSARIXCampus.
            var parts = name.Split("..");
            string procedure = parts.Length == 2 ? $"{parts[0]}.{parts[1]}" : $"MELSARIXCampus.{name}";
            using var connection = new MySqlConnection(mariaDb);
            connection.Open();
            using var command = new MySqlCommand(procedure, connection) { CommandType = System.Data.CommandType.StoredProcedure };
            while (r.BaseStream.Position < message.Length)
            {
                string parameter = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                // The parameter status flags are skipped, so output parameters never come back,
                // unlike SQL Server, which returns their values.
                r.ReadByte();
                if (r.ReadByte() != 0xE7) throw new NotSupportedException("only NVARCHAR parameters are served");
                r.ReadBytes(2 + 5);
                int length = r.ReadUInt16();
                command.Parameters.AddWithValue(parameter, length == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(length)));
            }
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0) continue;
                WriteResult(w, reader);
            } while (reader.NextResult());
            // The return status is always 0 here, whereas SQL Server sends the value the procedure
            // returned.
            w.Write((byte)0x79);
            w.Write(0);
            Done(w, 0xFE, 0, 0xE0, 0);
        }
        catch (Exception e)
        {
            // Class 16 makes SqlClient throw SqlException.
            var text = Encoding.Unicode.GetBytes(e.Message);
            var procedureName = Encoding.Unicode.GetBytes(name.Length > 127 ? name[..127] : name);
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + 1 + procedureName.Length + 4));
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)(text.Length / 2));
            w.Write(text);
            w.Write((byte)0);
            w.Write((byte)(procedureName.Length / 2));
            w.Write(procedureName);
            w.Write(0);
            Done(w, 0xFE, 0x0002, 0xE0, 0);
        }
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    // One result set: every column NVARCHAR, values as invariant text, NULL as NULL.
    static void WriteResult(BinaryWriter w, MySqlDataReader reader)
    {
        w.Write((byte)0x81);
        w.Write((ushort)reader.FieldCount);
        for (int i = 0; i < reader.FieldCount; i++)
        {
            var column = Encoding.Unicode.GetBytes(reader.GetName(i));
            w.Write(0);
            w.Write((ushort)0x0001);
            w.Write((byte)0xE7);
            w.Write((ushort)8000);
            w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
            w.Write((byte)(column.Length / 2));
            w.Write(column);
        }
        long rows = 0;
        for (; reader.Read(); rows++)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.IsDBNull(i))
                {
                    w.Write((ushort)0xFFFF);
                    continue;
                }
                var value = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
                w.Write((ushort)value.Length);
                w.Write(value);
            }
        }
        Done(w, 0xFF, 0x0011, 0xC1, rows);
    }

    static void Done(BinaryWriter w, byte token, ushort status, ushort command, long rows)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(rows);
    }
}
