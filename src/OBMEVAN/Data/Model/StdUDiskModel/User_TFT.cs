using System.Runtime.InteropServices;

namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// One user record of user.dat as a colour-screen terminal writes it: 72 bytes, no padding.
    /// PIN2 is the badge number as text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct User_TFT
    {
        public ushort PIN;
        public byte Privilege;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Password;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Name;
        public uint CardNo;
        public byte Group;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public ushort[] TimeZones;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PIN2;
    }
}
