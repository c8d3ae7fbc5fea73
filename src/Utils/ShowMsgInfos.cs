using istllib;

namespace Utils
{
    /// <summary>
    /// Message texts from section "ShowMsgInfos" of the language file.
    /// </summary>
    public static class ShowMsgInfos
    {
        /// <summary>
        /// A key missing from the file gives defaultText, and is added to the file with it.
        /// </summary>
        public static string GetInfo(string key, string defaultText)
        {
            LanguageHelper.Load();
            return LanguageSupport.GetValueBy("ShowMsgInfos", key, defaultText);
        }
    }
}
