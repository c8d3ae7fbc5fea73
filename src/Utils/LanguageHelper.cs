using System.Collections;
using System.Windows.Forms;
using istllib;

namespace Utils
{
    /// <summary>
    /// The program's localisation: texts come from the language files that istllib.LanguageSupport
    /// reads (lang/&lt;language&gt;.xml, picked through ls_config.xml), loaded on first use.
    /// </summary>
    public static class LanguageHelper
    {
        /// <summary>
        /// Sets the form's texts from its element (named formName) in the language file. Controls
        /// not in the file yet are recorded with their current text; save writes them out at once.
        /// </summary>
        public static void LocaleForm(Form form, string formName, bool save)
        {
            Load();
            form.Name = formName;
            LanguageSupport.LoadTextFor(form);
            if (save)
                LanguageSupport.SaveChanges();
        }

        internal static void Load()
        {
            if (LanguageSupport.Proxy == null)
                LanguageSupport.Initialize(new FormProxy());
        }

        /// <summary>
        /// Captions are translated; what the user types or picks (text boxes, lists, spinners) is not.
        /// </summary>
        class FormProxy : IControlProxy
        {
            public bool TextShown(Control c)
            {
                return !(c is TextBoxBase || c is ListControl || c is UpDownBase);
            }

            public string GetText(Control c)
            {
                return c.Text;
            }

            public void SetText(Control c, string text)
            {
                c.Text = text;
            }

            public IList ControlsOf(Control c)
            {
                return c.Controls;
            }
        }
    }
}
