using DevExpress.XtraEditors;
using BelviFen.Language;

namespace BelviFen.UI.Base
{
    /// <summary>
    /// Base of the attendance program's forms: the localised texts (crm) and the form's caption.
    /// </summary>
    public class FrmBase : XtraForm
    {
        protected CultureResourceManager crm = new CultureResourceManager();

        public string FormCaption
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
