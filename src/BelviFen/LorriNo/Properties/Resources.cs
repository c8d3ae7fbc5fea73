/*
 * Each getter builds a new blank Bitmap on every read: 16 by 16 for the file-path images and 24 by
 * 24 for the move images.
 */
using System.Drawing;

namespace BelviFen.LorriNo.Properties
{
    /// <summary>
    /// Placeholder for the program's images, whose art is missing: blank images.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Each read makes a fresh Bitmap, so a caller that keeps one owns it and must dispose it.
        /// </summary>
        public static Bitmap filePath_1
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap filePath_2
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap moveUp
        {
            get { return new Bitmap(24, 24); }
        }

        public static Bitmap moveUp_2
        {
            get { return new Bitmap(24, 24); }
        }

        public static Bitmap moveDown
        {
            get { return new Bitmap(24, 24); }
        }

        public static Bitmap moveDown_2
        {
            get { return new Bitmap(24, 24); }
        }
    }
}
