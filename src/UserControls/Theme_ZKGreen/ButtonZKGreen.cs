using System.Drawing;
using System.Windows.Forms;

namespace UserControls.Theme_ZKGreen
{
    /// <summary>
    /// The program's button in its green theme.
    /// </summary>
    public class ButtonZKGreen : Button
    {
        public ButtonZKGreen()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderColor = Color.FromArgb(0, 128, 64);
            BackColor = Color.FromArgb(120, 190, 60);
            ForeColor = Color.White;
        }
    }
}
