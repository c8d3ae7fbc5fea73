// Stand-in for Microsoft SQL Server (see README): one client connection speaking TDS 7.4 as far as
// SqlClient needs it: pre-login (no encryption), LOGIN7, SQL batches, RPC sp_executesql, transaction
// manager requests (begin, commit, rollback). Written from [MS-TDS].
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    class TdsSession
    {
        const byte SqlBatch = 0x01, Rpc = 0x03, TabularResult = 0x04, Login7 = 0x10,
            TransactionManager = 0x0E, PreLogin = 0x12;
        // DONE status bits
        const ushort DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10;

        readonly TcpClient client;
        readonly Stream net;
        readonly string folder;
        Engine engine;
        int packetSize = 4096;
        long transactionId;

        public TdsSession(TcpClient client, string folder)
        {
            this.client = client;
            this.net = client.GetStream();
            this.folder = folder;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                    Handle(type, message);
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (Exception ex)
            {
                Console.Error.WriteLine("session ended: " + ex);
            }
            finally
            {
                if (engine != null) engine.Dispose();
                client.Close();
            }
        }

        byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = net.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        void Send(byte type, byte[] data)
        {
            int max = packetSize - 8, offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - offset);
                byte[] packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(offset + n >= data.Length ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = id++;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                net.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
            net.Flush();
        }

        void Handle(byte type, byte[] message)
        {
            switch (type)
            {
                case PreLogin: Send(TabularResult, PreLoginAnswer()); break;
                case Login7: Send(TabularResult, LoginAnswer(message)); break;
                case SqlBatch:
                    {
                        int at = SkipAllHeaders(message);
                        string text = Encoding.Unicode.GetString(message, at, message.Length - at);
                        Send(TabularResult, Execute(text, new List<Param>(), false));
                        break;
                    }
                case Rpc: Send(TabularResult, RunRpc(message)); break;
                case TransactionManager: Send(TabularResult, RunTransactionRequest(message)); break;
                // Attention (cancel) messages, which SQL Server acknowledges, end up here and
                // close the connection.
                default: throw new IOException("TDS message type " + type + " is not served");
            }
        }

        static byte[] PreLoginAnswer()
        {
            // Options VERSION, ENCRYPTION (ENCRYPT_NOT_SUP: no TLS at all), INSTOPT, THREADID, MARS.
            byte[][] values = { new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            MemoryStream m = new MemoryStream();
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                m.WriteByte((byte)i);
                m.WriteByte((byte)(offset >> 8)); m.WriteByte((byte)offset);
                m.WriteByte(0); m.WriteByte((byte)values[i].Length);
                offset += values[i].Length;
            }
            m.WriteByte(0xFF);
            foreach (byte[] v in values) m.Write(v, 0, v.Length);
            return m.ToArray();
        }

        byte[] LoginAnswer(byte[] login)
        {
            // User name and password in LOGIN7 are never read or checked, so every login is let
            // in; only the packet size and the database name, which defaults to master, are used.
            int requested = BitConverter.ToInt32(login, 8);
            string database = LoginString(login, 68);
            if (database == "") database = "master";
            TokenWriter w = new TokenWriter();
            try
            {
                engine = new Engine(Path.Combine(folder, database + ".db"));
            }
            catch (Exception ex)
            {
                w.Error(4060, "Cannot open database \"" + database + "\" requested by the login. " + ex.Message, 1);
                w.Done(DoneError, 0, 0, 0xFD);
                return w.ToArray();
            }
            w.EnvChange(1, database, "master");
            w.EnvChangeBytes(7, TokenWriter.Collation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            int size = requested < 512 || requested > 32767 ? 4096 : requested;
            w.EnvChange(4, size.ToString(), "4096");
            w.LoginAck();
            w.Done(0, 0, 0, 0xFD);
            packetSize = size;
            return w.ToArray();
        }

        static string LoginString(byte[] login, int at)
        {
            int offset = BitConverter.ToUInt16(login, at), length = BitConverter.ToUInt16(login, at + 2);
            return Encoding.Unicode.GetString(login, offset, length * 2);
        }

        static int SkipAllHeaders(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        byte[] RunRpc(byte[] message)
        {
            TdsReader r = new TdsReader(message, SkipAllHeaders(message));
            int nameLength = r.UShort();
            string proc = nameLength == 0xFFFF ? ProcName(r.UShort()) : r.Chars(nameLength);
            r.UShort(); // option flags
            List<Param> parameters = new List<Param>();
            while (r.More && r.Peek() != 0x80 && r.Peek() != 0xFF)
                parameters.Add(r.Parameter());
            // Only sp_executesql is run, named or called by its id 10; any other procedure,
            // sp_prepare and sp_execute included, gets error 2812.
            if (!string.Equals(proc, "sp_executesql", StringComparison.OrdinalIgnoreCase) || parameters.Count == 0)
            {
                TokenWriter w = new TokenWriter();
                w.Error(2812, "Could not find stored procedure '" + proc + "'.", 1);
                w.Done(DoneError, 0, 0, 0xFE);
                return w.ToArray();
            }
            // @stmt, @params (declarations), then the values
            string statement = Convert.ToString(parameters[0].Value);
            return Execute(statement, parameters.GetRange(Math.Min(2, parameters.Count), parameters.Count - Math.Min(2, parameters.Count)), true);
        }

        static string ProcName(int id)
        {
            return id == 10 ? "sp_executesql" : "proc#" + id;
        }

        byte[] Execute(string text, List<Param> parameters, bool inProc)
        {
            TokenWriter w = new TokenWriter();
            List<Result> results = new List<Result>();
            string error = null;
            try
            {
                engine.Execute(text, parameters, results);
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            byte doneToken = inProc ? (byte)0xFF : (byte)0xFD;
            for (int i = 0; i < results.Count; i++)
            {
                Result result = results[i];
                if (result.Columns != null)
                {
                    w.ColumnMetadata(result.Columns);
                    foreach (object[] row in result.Rows) w.Row(result.Columns, row);
                }
                bool last = i == results.Count - 1 && error == null && !inProc;
                w.Done((ushort)((last ? 0 : DoneMore) | (result.HasCount ? DoneCount : 0)), result.CurCmd, result.Count, doneToken);
            }
            if (error != null)
            {
                // Every failure goes out as error 50000 with severity 16 and the exception's
                // message; SQL Server's own numbers, such as 2627 for a duplicate key, are never
                // sent.
                w.Error(50000, error, 1);
                if (!inProc) w.Done(DoneError, 0, 0, 0xFD);
            }
            if (inProc)
            {
                w.ReturnStatus(error == null ? 0 : -6);
                w.Done(error == null ? (ushort)0 : DoneError, 0xE0, 0, 0xFE);
            }
            else if (results.Count == 0 && error == null)
                w.Done(0, 0, 0, 0xFD);
            return w.ToArray();
        }

        byte[] RunTransactionRequest(byte[] message)
        {
            TdsReader r = new TdsReader(message, SkipAllHeaders(message));
            // The isolation level and transaction name that follow the request type are not read.
            int request = r.UShort();
            TokenWriter w = new TokenWriter();
            try
            {
                byte[] descriptor = BitConverter.GetBytes(transactionId);
                switch (request)
                {
                    case 5: // TM_BEGIN_XACT
                        engine.Begin();
                        transactionId++;
                        w.EnvChangeBytes(8, BitConverter.GetBytes(transactionId), new byte[0]);
                        break;
                    case 7: // TM_COMMIT_XACT
                        engine.Commit();
                        w.EnvChangeBytes(9, new byte[0], descriptor);
                        break;
                    case 8: // TM_ROLLBACK_XACT
                        engine.Rollback();
                        w.EnvChangeBytes(10, new byte[0], descriptor);
                        break;
                    // Save points, promotion and distributed transaction requests, which SQL
                    // Server serves, come back here as error 3902.
                    default:
                        throw new NotSupportedException("Transaction manager request " + request + " is not served.");
                }
                w.Done(0, 0, 0, 0xFD);
            }
            catch (Exception ex)
            {
                w.Error(3902, ex.Message, 1);
                w.Done(DoneError, 0, 0, 0xFD);
            }
            return w.ToArray();
        }
    }

    /// <summary>A parameter of an RPC call, as SqlClient sent it.</summary>
    class Param
    {
        public string Name;
        public object Value;
    }

    /// <summary>What one statement gave: a result set, a row count, or nothing to count.</summary>
    class Result
    {
        public Column[] Columns;
        public List<object[]> Rows;
        public long Count;
        public bool HasCount;
        public ushort CurCmd;
    }

    /// <summary>A result column in the TDS type it is sent as.</summary>
    class Column
    {
        public string Name;
        public byte Type;      // 0x26 INTN, 0x68 BITN, 0x6F DATETIMN, 0xE7 NVARCHAR(max), 0xA5 VARBINARY(max)
        public byte Length;    // INTN size
    }
}
