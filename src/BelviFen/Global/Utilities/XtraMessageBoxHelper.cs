/*
 * Shows DevExpress message boxes with only an OK button, an Error or Information caption and
 * matching icon, and returns the button the user chose.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace BelviFen.Global.Utilities
{
    public static class XtraMessageBoxHelper
    {
        public static DialogResult Error(string message)
        {
            return XtraMessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult Information(string message)
        {
            return XtraMessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
