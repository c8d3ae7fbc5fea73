namespace BelviFen.Global.Core
{
    public static class StringExtensions
    {
        /// <summary>
        /// The whole number in the text, 0 when there is none.
        /// </summary>
        public static int ToInt(this string text)
        {
            int value;
            int.TryParse(text, out value);
            return value;
        }
    }
}
