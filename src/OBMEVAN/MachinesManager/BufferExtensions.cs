namespace OBMEVAN.MachinesManager
{
    public static class BufferExtensions
    {
        /// <summary>
        /// The filled part of a device buffer (DataConvert.GetDataBuffer).
        /// </summary>
        public static byte[] GetDataBuffer(this byte[] buffer, bool Reverse)
        {
            return DataConvert.GetDataBuffer(buffer, Reverse);
        }
    }
}
