// Stand-in for DevExpress.Utils and DevExpress.LookAndFeel (DevExpress WinForms, not served): the
// appearance, alignment and format settings that the 003 wizards set, applied to WinForms controls.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric }
    public enum HorzAlignment { Default, Far }
    public enum VertAlignment { Default, Top }
    public enum WordWrap { Default, Wrap, NoWrap }

    public class BaseObject
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableAttribute : Attribute
    {
        public LocalizableAttribute(bool isLocalizable)
        {
        }
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>
    /// Colours and images of one control; the owner applies them when Changed fires.
    /// </summary>
    public class AppearanceObject
    {
        Color backColor = Color.Empty;
        Image image;

        public event EventHandler Changed;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Image HoverImage { get; set; }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>
    /// Skin settings: kept, the controls draw in the plain WinForms style.
    /// </summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public Color SkinMaskColor { get; set; }
        public Color SkinMaskColor2 { get; set; }
    }
}
