using System.Resources;

namespace BelviFen.Language
{
    /// <summary>
    /// The program's texts (Strings.restext, built in) in the current UI culture; a key without a
    /// text gives the default, or the key itself.
    /// </summary>
    public class CultureResourceManager : ResourceManager
    {
        public CultureResourceManager()
            : base("BelviFen.Language.Strings", typeof(CultureResourceManager).Assembly)
        {
        }

        public override string GetString(string name)
        {
            return GetString(name, name);
        }

        public string GetString(string name, string defaultText)
        {
            string text = null;
            try
            {
                text = base.GetString(name);
            }
            catch (MissingManifestResourceException)
            {
            }
            return text ?? defaultText;
        }
    }
}
