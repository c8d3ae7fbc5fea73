// Stand-in for Microsoft SQL Server (see README): the TDS token stream that the stand-in writes
// (ENVCHANGE, LOGINACK, COLMETADATA, ROW, DONE, ERROR, RETURNSTATUS) and the RPC parameters that it
// reads, with the data types SqlClient sends. Written from [MS-TDS].
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    class TokenWriter
    {
        /// <summary>SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, case-insensitive, sort id 52 (code page 1252).</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);

        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter w;

        public TokenWriter()
        {
            w = new BinaryWriter(stream, Encoding.Unicode);
        }

        public byte[] ToArray()
        {
            w.Flush();
            return stream.ToArray();
        }

        static byte[] BVarChar(string s)
        {
            byte[] text = Encoding.Unicode.GetBytes(s);
            byte[] result = new byte[text.Length + 1];
            result[0] = (byte)s.Length;
            Buffer.BlockCopy(text, 0, result, 1, text.Length);
            return result;
        }

        void Token(byte token, params byte[][] parts)
        {
            int length = 0;
            foreach (byte[] p in parts) length += p.Length;
            w.Write(token);
            w.Write((ushort)length);
            foreach (byte[] p in parts) w.Write(p);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Token(0xE3, new[] { type }, BVarChar(newValue), BVarChar(oldValue));
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            Token(0xE3, new[] { type, (byte)newValue.Length }, newValue, new[] { (byte)oldValue.Length }, oldValue);
        }

        public void LoginAck()
        {
            // interface SQL_TSQL, TDS 7.4, server name, version 11.0.3000
            Token(0xAD, new byte[] { 1, 0x74, 0x00, 0x00, 0x04 }, BVarChar("SQL Server stand-in"), new byte[] { 11, 0, 0x0B, 0xB8 });
        }

        public void Error(int number, string message, byte state)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter b = new BinaryWriter(m);
            b.Write(number);
            b.Write(state);
            // Severity is always 16, the procedure name empty and the line number 1, where SQL
            // Server reports the real severity, procedure and line.
            b.Write((byte)16);
            b.Write((ushort)message.Length);
            b.Write(Encoding.Unicode.GetBytes(message));
            b.Write(BVarChar(Environment.MachineName));
            b.Write((byte)0);
            b.Write(1);
            b.Flush();
            Token(0xAA, m.ToArray());
        }

        public void Done(ushort status, ushort curCmd, long count, byte token)
        {
            w.Write(token);
            w.Write(status);
            w.Write(curCmd);
            w.Write(count);
        }

        public void ReturnStatus(int value)
        {
            w.Write((byte)0x79);
            w.Write(value);
        }

        public void ColumnMetadata(Column[] columns)
        {
            w.Write((byte)0x81);
            w.Write((ushort)columns.Length);
            foreach (Column c in columns)
            {
                w.Write(0);                 // user type
                // Every column is marked nullable, and text and binary columns always go out as
                // NVARCHAR(max) and VARBINARY(max), whatever their declared type or length.
                w.Write((ushort)0x0009);    // nullable, updateability unknown
                w.Write(c.Type);
                switch (c.Type)
                {
                    case 0xE7: w.Write((ushort)0xFFFF); w.Write(Collation); break;
                    case 0xA5: w.Write((ushort)0xFFFF); break;
                    default: w.Write(c.Length); break;
                }
                w.Write(BVarChar(c.Name));
            }
        }

        public void Row(Column[] columns, object[] row)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < columns.Length; i++)
            {
                Column c = columns[i];
                object v = row[i];
                bool isNull = v == null || v is DBNull;
                if (c.Type == 0xE7 || c.Type == 0xA5)
                {
                    if (isNull) { w.Write(ulong.MaxValue); continue; }
                    byte[] data = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                    w.Write((ulong)data.Length);
                    if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
                    w.Write(0);
                    continue;
                }
                if (isNull) { w.Write((byte)0); continue; }
                switch (c.Type)
                {
                    case 0x26:
                        long n = (long)v;
                        w.Write(c.Length);
                        if (c.Length == 1) w.Write((byte)n);
                        else if (c.Length == 2) w.Write((short)n);
                        else if (c.Length == 4) w.Write((int)n);
                        else w.Write(n);
                        break;
                    case 0x68: w.Write((byte)1); w.Write((bool)v ? (byte)1 : (byte)0); break;
                    case 0x6F:
                        {
                            DateTime t = (DateTime)v;
                            int days = (int)(t.Date - SqlEpoch).TotalDays;
                            uint ticks = (uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3);
                            if (ticks >= 25920000) { days++; ticks = 0; }
                            w.Write((byte)8);
                            w.Write(days);
                            w.Write(ticks);
                            break;
                        }
                }
            }
        }
    }

    class TdsReader
    {
        static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);
        readonly byte[] b;
        int p;

        public TdsReader(byte[] data, int offset)
        {
            b = data;
            p = offset;
        }

        public bool More { get { return p < b.Length; } }
        public byte Peek() { return b[p]; }
        public byte Byte() { return b[p++]; }
        public ushort UShort() { p += 2; return BitConverter.ToUInt16(b, p - 2); }
        public int Int() { p += 4; return BitConverter.ToInt32(b, p - 4); }
        long Long() { p += 8; return BitConverter.ToInt64(b, p - 8); }

        byte[] Bytes(int n)
        {
            byte[] r = new byte[n];
            Buffer.BlockCopy(b, p, r, 0, n);
            p += n;
            return r;
        }

        public string Chars(int n)
        {
            p += n * 2;
            return Encoding.Unicode.GetString(b, p - n * 2, n * 2);
        }

        /// <summary>One RPC parameter: name, status flags, TYPE_INFO, value.</summary>
        public Param Parameter()
        {
            Param param = new Param();
            param.Name = Chars(Byte());
            Byte(); // status flags: no output parameters are served
            param.Value = Value(Byte());
            return param;
        }

        object Value(byte type)
        {
            switch (type)
            {
                case 0x26: case 0x68: case 0x6F:                     // INTN, BITN, DATETIMN
                    {
                        Byte(); // max length
                        int length = Byte();
                        if (length == 0) return null;
                        switch (type)
                        {
                            case 0x26: return length == 1 ? Byte() : length == 2 ? (short)UShort() : length == 4 ? (long)Int() : Long();
                            case 0x68: return Byte() != 0;
                            default: return DateTimeValue();
                        }
                    }
                case 0xA5: case 0xAD:                                // BIGVARBINARY, BIGBINARY
                    return VarLength(UShort() == 0xFFFF, null);
                case 0xA7: case 0xAF:                                // BIGVARCHAR, BIGCHAR
                    {
                        bool plp = UShort() == 0xFFFF;
                        return VarLength(plp, CodePage(Bytes(5)));
                    }
                case 0xE7: case 0xEF:                                // NVARCHAR, NCHAR
                    {
                        bool plp = UShort() == 0xFFFF;
                        Bytes(5);
                        return VarLength(plp, Encoding.Unicode);
                    }
                case 0x22: case 0x23: case 0x63:                     // IMAGE, TEXT, NTEXT
                    {
                        Int(); // max length
                        Encoding encoding = type == 0x22 ? null : type == 0x63 ? Encoding.Unicode : CodePage(Bytes(5));
                        if (type == 0x63) Bytes(5);
                        int length = Int();
                        if (length == -1) return null;
                        byte[] data = Bytes(length);
                        return encoding == null ? (object)data : encoding.GetString(data);
                    }
                default:
                    // Parameter types that SQL Server accepts, such as FLOAT, DECIMAL, MONEY or
                    // UNIQUEIDENTIFIER, throw here, and the exception ends the whole connection in
                    // TdsSession.Run.
                    throw new NotSupportedException("TDS parameter type 0x" + type.ToString("X2") + " is not served.");
            }
        }

        DateTime DateTimeValue()
        {
            int days = Int();
            uint ticks = (uint)Int();
            return SqlEpoch.AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3));
        }

        object VarLength(bool plp, Encoding encoding)
        {
            byte[] data;
            if (plp)
            {
                long total = Long();
                if (total == -1) return null;
                MemoryStream m = new MemoryStream();
                int chunk;
                while ((chunk = Int()) != 0) m.Write(Bytes(chunk), 0, chunk);
                data = m.ToArray();
            }
            else
            {
                int length = UShort();
                if (length == 0xFFFF) return null;
                data = Bytes(length);
            }
            return encoding == null ? (object)data : encoding.GetString(data);
        }

        static Encoding CodePage(byte[] collation)
        {
            int lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
            int codePage = 1252;
            // A collation with a nonzero sort id always decodes as code page 1252 here, while SQL
            // Server takes the code page from the sort id.
            if (collation[4] == 0)
            {
                try { codePage = new CultureInfo(lcid).TextInfo.ANSICodePage; }
                catch (ArgumentException) { }
            }
            return Encoding.GetEncoding(codePage);
        }
    }
}
