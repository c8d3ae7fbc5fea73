using System.Drawing;

namespace BelviFen.ZKControl.Properties
{
    /// <summary>
    /// Placeholder for the control library's images, whose art is missing: blank images.
    /// </summary>
    public static class Resources
    {
        public static Bitmap filePath_1
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap filePath_2
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
