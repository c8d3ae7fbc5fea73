using System.Runtime.InteropServices;

namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// One face record of ssrface.dat: a 16-byte header and a 2560-byte face buffer (2576 bytes, the
    /// slot that FaceDataConverter packs merged faces into).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FaceTemp
    {
        public const int FaceBufferSize = 2560;

        public ushort Size;
        public ushort PIN;
        public byte FaceID;
        public byte Valid;
        public ushort Reserve;
        public uint ActiveTime;
        public uint VfCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = FaceBufferSize)]
        private byte[] face;

        /// <summary>
        /// Setting copies the bytes into the fixed buffer and sets Size; reading gives the first
        /// Size bytes.
        /// </summary>
        public byte[] Face
        {
            get { return FixedBuffer.Get(face, Size); }
            set { Size = (ushort)FixedBuffer.Set(ref face, value, FaceBufferSize); }
        }
    }
}
