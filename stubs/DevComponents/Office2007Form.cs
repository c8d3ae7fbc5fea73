// Stand-in for DevComponents DotNetBar (an outside WinForms UI library that no registry serves):
// Office2007Form, the themed form base of MultiChoiceDialog, as a plain Form.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class Office2007Form : Form
    {
    }
}
