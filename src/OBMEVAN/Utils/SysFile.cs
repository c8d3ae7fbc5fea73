using System.IO;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 文件读写
    /// </summary>
    public class SysFile
    {
        /// <summary>
        /// The whole content of a file.
        /// </summary>
        public static byte[] ReadFile(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }
    }
}
