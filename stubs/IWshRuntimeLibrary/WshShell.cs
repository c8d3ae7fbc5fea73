// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary), which Mono lacks:
// WshShell.CreateShortcut and IWshShortcut (Description, TargetPath, Save). Save writes the
// shortcut file for real, as a Windows shell link (.lnk) with the target path and description.
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Description { get; set; }
        string TargetPath { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    class WshShortcut : IWshShortcut
    {
        readonly string FullName;

        public WshShortcut(string fullName)
        {
            FullName = fullName;
        }

        public string Description { get; set; }
        public string TargetPath { get; set; }

        /// <summary>
        /// Shell link layout: header (HasLinkInfo, HasName, IsUnicode; shown normal), a LinkInfo
        /// with a fixed-drive volume and the target as local base path, then the description as a
        /// counted Unicode string and the terminal block.
        /// </summary>
        public void Save()
        {
            byte[] target = Encoding.Default.GetBytes((TargetPath ?? "") + "\0");
            string description = Description ?? "";
            using (BinaryWriter w = new BinaryWriter(File.Create(FullName)))
            {
                w.Write(0x4C);
                w.Write(new byte[] { 0x01, 0x14, 0x02, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46 });
                w.Write(0x02 | 0x04 | 0x80);
                w.Write(new byte[36]);
                w.Write(1);
                w.Write(new byte[12]);
                int[] linkInfo = { 28 + 17 + target.Length + 1, 28, 1, 28, 28 + 17, 0, 28 + 17 + target.Length, 17, 3, 0, 16 };
                foreach (int v in linkInfo)
                    w.Write(v);
                w.Write((byte)0);
                w.Write(target);
                w.Write((byte)0);
                w.Write((ushort)description.Length);
                w.Write(Encoding.Unicode.GetBytes(description));
                w.Write(0);
            }
        }
    }
}
