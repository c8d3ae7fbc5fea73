using System.Windows.Forms;
using DevExpress.Utils;

namespace BelviFen.ZKControl
{
    /// <summary>
    /// The attendance program's button: a WinForms button with an appearance (back colour).
    /// </summary>
    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance.Changed += (s, e) => BackColor = Appearance.BackColor;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
