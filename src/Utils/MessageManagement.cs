using istllib;

namespace Utils
{
    /// <summary>
    /// Texts for codes (such as an SDK's return values), one section of the language file per kind.
    /// </summary>
    public static class MessageManagement
    {
        /// <summary>
        /// A code missing from the section gives the code itself.
        /// </summary>
        public static string GetInfo(string section, string code)
        {
            LanguageHelper.Load();
            return LanguageSupport.GetValueBy(section, code, code);
        }
    }
}
