// Stand-in for System.IO.DriveInfo (mscorlib), compiled into OBMEVAN.exe where it wins over mscorlib's
// (CS0436), for a U-disk: Mono never reports a removable drive, so the folder named by the environment
// setting UDISK_FOLDER stands for the root of one. Its callers look at removable drives alone, so it
// reports no other. Only the members RemovableDiskDataManager and StdUDiskDal use.
namespace System.IO
{
    public sealed class DriveInfo
    {
        private DriveInfo(string name, DriveType driveType)
        {
            Name = name;
            DriveType = driveType;
        }

        public string Name { get; private set; }

        public DriveType DriveType { get; private set; }

        public DirectoryInfo RootDirectory
        {
            get { return new DirectoryInfo(Name); }
        }

        public static DriveInfo[] GetDrives()
        {
            string folder = Environment.GetEnvironmentVariable("UDISK_FOLDER");
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return new DriveInfo[0];
            return new[] { new DriveInfo(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, DriveType.Removable) };
        }
    }
}
