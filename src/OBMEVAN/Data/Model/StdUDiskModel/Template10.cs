using System;

namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// One fingerprint record of template.fp10.1 (algorithm 10), of variable length: Size (the
    /// record's length, these two bytes included), PIN, FingerID, Valid, then the template.
    /// </summary>
    public struct Template10
    {
        private const int HeaderSize = 6;

        public ushort PIN;
        public byte FingerID;
        public byte Valid;
        public byte[] Template;

        /// <summary>
        /// Reads one record; data holds it from its Size field on.
        /// </summary>
        public Template10(byte[] data)
        {
            int size = Math.Min(BitConverter.ToUInt16(data, 0), data.Length);
            PIN = BitConverter.ToUInt16(data, 2);
            FingerID = data[4];
            Valid = data[5];
            Template = new byte[Math.Max(size - HeaderSize, 0)];
            Array.Copy(data, HeaderSize, Template, 0, Template.Length);
        }

        public ushort Size
        {
            get { return (ushort)(HeaderSize + (Template == null ? 0 : Template.Length)); }
        }

        public byte[] ToByteArray()
        {
            byte[] data = new byte[Size];
            BitConverter.GetBytes(Size).CopyTo(data, 0);
            BitConverter.GetBytes(PIN).CopyTo(data, 2);
            data[4] = FingerID;
            data[5] = Valid;
            if (Template != null)
                Template.CopyTo(data, HeaderSize);
            return data;
        }
    }
}
