// Stand-in for System.IO.DriveInfo (mscorlib), compiled into OBMEVAN.exe where it wins over mscorlib's
// (CS0436), for a U-disk: Mono never reports a removable drive, so the folder named by the environment
// setting UDISK_FOLDER stands for the root of one. The machine's own drives are passed on as Mono
// reports them. Only the members RemovableDiskDataManager and StdUDiskDal use.
using System.Collections.Generic;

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
            List<DriveInfo> drives = new List<DriveInfo>();
            Type system = typeof(FileInfo).Assembly.GetType("System.IO.DriveInfo");
            foreach (object drive in (Array)system.GetMethod("GetDrives").Invoke(null, null))
                drives.Add(new DriveInfo((string)system.GetProperty("Name").GetValue(drive, null),
                    (DriveType)system.GetProperty("DriveType").GetValue(drive, null)));
            string folder = Environment.GetEnvironmentVariable("UDISK_FOLDER");
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                drives.Add(new DriveInfo(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, DriveType.Removable));
            return drives.ToArray();
        }
    }
}
