using System.Runtime.InteropServices;

namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// One finger-vein record of veintemplate: a fixed record whose template buffer is 2048 bytes;
    /// PIN2 is the badge number as text padded with NULs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FingerVein
    {
        public const int TemplateBufferSize = 2048;

        public uint UserID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] PIN2;
        public byte FingerID;
        public byte Valid;
        public ushort Size;
        public int fvIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = TemplateBufferSize)]
        private byte[] template;

        /// <summary>
        /// Setting copies the bytes into the fixed buffer and sets Size; reading gives the first
        /// Size bytes.
        /// </summary>
        public byte[] Template
        {
            get { return FixedBuffer.Get(template, Size); }
            set { Size = (ushort)FixedBuffer.Set(ref template, value, TemplateBufferSize); }
        }
    }
}
