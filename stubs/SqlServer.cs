// Stand-in for SQL Server: speaks the part of TDS 7.4 that System.Data.SqlClient sends and runs
// each SQL batch on SQLite. Usage: mono SqlServer.exe PORT DATABASE-FILE
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

public class SqlServer
{
    static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client, args[1])).Start();
        }
    }

    /// <summary>
    /// Gathers each message from its packets and answers it, until the client hangs up.
    /// </summary>
    static void Serve(TcpClient client, string database)
    {
        using (client)
        using (var db = new SqliteConnection("Data Source=" + database))
        {
            try
            {
                db.Open();
                var reader = new BinaryReader(client.GetStream());
                var message = new MemoryStream();
                byte[] head;
                while ((head = reader.ReadBytes(8)).Length == 8)
                {
                    new BinaryWriter(message).Write(reader.ReadBytes((head[2] << 8 | head[3]) - 8));
                    if ((head[1] & 1) == 1)
                    {
                        Answer(head[0], message.ToArray(), db, client.GetStream());
                        message.SetLength(0);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
        }
    }

    /// <summary>
    /// Answers PRELOGIN, LOGIN7 (any login is taken) or a SQL batch, whose rows go back with
    /// integers as INTN and the rest as NVARCHAR, in packets of at most 4096 bytes.
    /// </summary>
    static void Answer(byte type, byte[] data, SqliteConnection db, Stream stream)
    {
        var answer = new MemoryStream();
        var w = new BinaryWriter(answer);
        if (type == 0x12)
        {
            // VERSION, and ENCRYPTION 2 (not supported), so no TLS follows.
            w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2 });
        }
        else if (type == 0x10)
        {
            // LOGINACK for TDS 7.4, then DONE.
            w.Write(new byte[] { 0xAD, 10, 0, 1, 0x74, 0, 0, 4, 0, 15, 0, 0, 0, 0xFD });
            w.Write(new byte[12]);
        }
        else if (type == 1)
        {
            // The UCS-2 text follows ALL_HEADERS, whose first DWORD is its length.
            int skip = BitConverter.ToInt32(data, 0);
            using (var command = new SqliteCommand(Encoding.Unicode.GetString(data, skip, data.Length - skip), db))
            using (var reader = command.ExecuteReader())
            {
                var isInt = new bool[reader.FieldCount];
                w.Write((byte)0x81);
                w.Write((short)isInt.Length);
                for (int i = 0; i < isInt.Length; i++)
                {
                    var code = Type.GetTypeCode(reader.GetFieldType(i));
                    isInt[i] = code >= TypeCode.SByte && code <= TypeCode.UInt64;
                    w.Write(isInt[i] ? new byte[] { 0, 0, 0, 0, 1, 0, 0x26, 8 } : new byte[] { 0, 0, 0, 0, 1, 0, 0xE7, 0x40, 0x1F, 9, 4, 0xD0, 0, 0x34 });
                    w.Write((byte)reader.GetName(i).Length);
                    w.Write(Encoding.Unicode.GetBytes(reader.GetName(i)));
                }
                long rows = 0;
                for (; reader.Read(); rows++)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < isInt.Length; i++)
                    {
                        var value = reader.GetValue(i);
                        var bytes = value is DBNull ? null : isInt[i] ? BitConverter.GetBytes(Convert.ToInt64(value)) : Encoding.Unicode.GetBytes(value.ToString());
                        w.Write(isInt[i] ? new[] { (byte)(bytes == null ? 0 : 8) } : BitConverter.GetBytes((ushort)(bytes == null ? 0xFFFF : bytes.Length)));
                        w.Write(bytes ?? new byte[0]);
                    }
                }
                w.Write(new byte[] { 0xFD, 0x10, 0, 0xC1, 0 });
                w.Write(rows);
            }
        }
        data = answer.ToArray();
        for (int sent = 0, n; sent < data.Length; sent += n)
        {
            n = Math.Min(data.Length - sent, 4088);
            stream.Write(new byte[] { 4, (byte)(sent + n == data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, 1, 0 }, 0, 8);
            stream.Write(data, sent, n);
        }
    }
}
