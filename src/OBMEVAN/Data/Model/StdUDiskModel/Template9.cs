using System;
using System.Runtime.InteropServices;

namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// One fingerprint record of template.dat (algorithm 9): a fixed 608-byte record whose template
    /// buffer is 602 bytes; Size tells how many of them hold the template.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Template9
    {
        public const int TemplateBufferSize = 602;

        public ushort Size;
        public ushort PIN;
        public byte FingerID;
        public byte Valid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = TemplateBufferSize)]
        private byte[] template;

        /// <summary>
        /// Setting copies the bytes into the fixed buffer (a longer template is cut to the buffer)
        /// and sets Size; reading gives the first Size bytes.
        /// </summary>
        public byte[] Template
        {
            get { return FixedBuffer.Get(template, Size); }
            set { Size = (ushort)FixedBuffer.Set(ref template, value, TemplateBufferSize); }
        }
    }

    /// <summary>
    /// The fixed byte buffers of the U-disk records and their Size fields.
    /// </summary>
    internal static class FixedBuffer
    {
        public static byte[] Get(byte[] buffer, int size)
        {
            if (buffer == null)
                return null;
            byte[] data = new byte[Math.Min(size, buffer.Length)];
            Array.Copy(buffer, data, data.Length);
            return data;
        }

        public static int Set(ref byte[] buffer, byte[] value, int capacity)
        {
            buffer = new byte[capacity];
            if (value == null)
                return 0;
            int size = Math.Min(value.Length, capacity);
            Array.Copy(value, buffer, size);
            return size;
        }
    }
}
