using System.Runtime.InteropServices;

namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// One user record of user.dat as a black-and-white terminal writes it: 30 bytes, no padding.
    /// PIN2 is the badge number as a number; TimeZones packs three zone ids into one ushort.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct UserBW
    {
        public ushort PIN;
        public byte Privilege;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Password;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Name;
        public uint CardNo;
        public byte Group;
        public ushort TimeZones;
        public uint PIN2;
    }
}
