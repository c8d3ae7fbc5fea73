using System.Drawing;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// The grid's header images. The art is not part of the sources, so these are blank
    /// placeholders of the usual 16x16 size.
    /// </summary>
    internal static class Resource
    {
        internal static Bitmap column
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap title
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
