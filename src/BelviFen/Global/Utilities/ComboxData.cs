namespace BelviFen.Global.Utilities
{
    /// <summary>
    /// A list entry: the shown Text and the Value it stands for.
    /// </summary>
    public class ComboxData
    {
        public string Text { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
