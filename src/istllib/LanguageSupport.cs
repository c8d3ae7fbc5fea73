/*
 * Localizes UI text and messages from per-language XML files in the lang folder. Initialize must
 * run first: it picks a language from the current culture through ls_config.xml, then loads
 * lang/<language>.xml or starts an empty tree. GetValueBy and LoadTextFor read that tree and add
 * any missing entry with the current default text while setting FileChanged. SaveChanges then
 * writes the grown tree back. Only Initialize sets Root, Proxy, FilePath and Config.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
namespace istllib
{
    using Ctrls = System.Collections.IList;
    /// <summary>
    /// Lets callers decide which controls carry text and how that text is read and written, so
    /// LoadTextFor can work with any control type through Proxy.
    /// </summary>
    public interface IControlProxy
    {
        bool TextShown(Control c);
        string GetText(Control c);
        void SetText(Control c, string text);

        Ctrls ControlsOf(Control c);
    }

    public static class LanguageSupport
    {
        public const string LanguageFolder = "lang";
        public const string ConfigFile = "ls_config.xml";

        static string FilePath;
        static XElement Root;

        public static IControlProxy Proxy { get; private set; }
        public static string Language { get; private set; }

        static bool fileChanged;
        /// <summary>
        /// True once a section, item or control has been appended since the last save; SaveChanges
        /// writes the file only then.
        /// </summary>
        static bool FileChanged
        {
            get { return fileChanged; }
            set { if (value != fileChanged) fileChanged = value; }
        }
        /// <summary>
        /// Looks in the eula section of Config. The lower-case culture name, for example de-at, is
        /// tried first, then its language part de. A found item with a blank value yields the key
        /// itself, giving de.txt; otherwise the item's value is used with .txt appended. With no
        /// Config, no section or no match, the result is en-us.txt.
        /// </summary>
        public static string EULAFileName
        {
            get
            {
                string lang = CultureInfo.CurrentCulture.Name.ToLowerInvariant();
                string result = "en-us";
                var section = Config == null ? null : FindSection("eula", Config);
                if (section == null)
                    return result + ".txt";
                var item = FindItem(lang, section);

                if (item == null)
                {
                    string[] ss = lang.Split('-');
                    lang = ss[0];
                    item = FindItem(lang, section);
                }

                if (item != null)
                    result = string.IsNullOrWhiteSpace(GetValue(item)) ? lang : GetValue(item);

                return result + ".txt";
            }
        }

        /// <summary>
        /// Applies the tree to control and all its descendants. Root and Proxy must already be set
        /// by Initialize.
        /// </summary>
        public static void LoadTextFor(Control control)
        {
            LoadTextFor(control, Root);
        }

        /// <summary>
        /// The control's element is looked up only among the direct control children of root, so
        /// the XML nests like the control tree. A text-showing control with no entry records its
        /// current text as the default, and one with an entry receives the stored text. Children
        /// are searched under their parent's element, or under root when the parent has none.
        /// </summary>
        static void LoadTextFor(Control control, XElement root)
        {
            XElement xe = FindControl(control.Name, root);

            if (Proxy.TextShown(control))
            {
                if (xe == null)
                {
                    AppendControl(root, control.Name, Proxy.GetText(control));
                    xe = FindControl(control.Name, root);
                }
                else
                    Proxy.SetText(control, GetText(xe));
            }

            foreach (Control c in control.Controls)
            {
                LoadTextFor(c, xe ?? root);
            }
        }
        static string GetText(XElement control)
        {
            return (string)control.Attribute("text");
        }
        /// <summary>
        /// If names repeat among siblings, the first match wins; FindSection and FindItem follow
        /// the same rule.
        /// </summary>
        static XElement FindControl(string name, XElement root)
        {
            return (from XElement xe in root.Elements("control")
                    where (string)xe.Attribute("name") == name
                    select xe).FirstOrDefault();
        }
        static void AppendControl(XElement root, string name, string text)
        {
            root.Add(new XElement("control",
                new XAttribute("name", name),
                new XAttribute("text", text)));
            FileChanged = true;
        }


        /// <summary>
        /// Creates the section and the item as needed. A missing item is stored with defaultValue,
        /// which is returned and recorded at the next save. An existing item returns its value
        /// attribute, which is null if that attribute is absent.
        /// </summary>
        public static string GetValueBy(string sectionName, string key, string defaultValue)
        {
            var section = FindSection(sectionName, Root);

            if (section == null)
            {
                AppendSection(Root, sectionName);
                section = FindSection(sectionName, Root);
            }

            var item = FindItem(key, section);

            if (item == null)
            {
              
                    AppendItem(section, key, defaultValue);
                
                return defaultValue;
            }
            else
                return GetValue(item);
        }

        static string GetValue(XElement item)
        {
            return (string)item.Attribute("value");
        }

        static XElement FindSection(string name, XElement root)
        {
            return (from XElement xe in root.Elements("section")
                    where (string)xe.Attribute("name") == name
                    select xe).FirstOrDefault();
        }

        static void AppendSection(XElement root, string name)
        {
            root.Add(new XElement("section", new XAttribute("name", name)));
            FileChanged = true;
        }

        static XElement FindItem(string key, XElement section)
        {
            return (from XElement xe in section.Elements("item")
                    where (string)xe.Attribute("key") == key
                    select xe).FirstOrDefault();
        }

        static void AppendItem(XElement section, string key, string value)
        {
            section.Add(new XElement("item", new XAttribute("key", key), new XAttribute("value", value)));
            FileChanged = true;
        }

        static XElement Config;
        /// <summary>
        /// Chooses the language the same way as EULAFileName but from the lang section: for culture
        /// fr-ca it tries fr-ca, then fr, and a blank value means the key itself. Any failure is
        /// swallowed and leaves en-us, such as a missing config file or a missing section, where
        /// FindItem on a null section throws. Config stays set whenever the load itself succeeded.
        /// </summary>
        public static void Initialize(IControlProxy proxy)
        {
            Proxy = proxy ?? throw new System.ArgumentNullException();

            string lang = CultureInfo.CurrentCulture.Name.ToLowerInvariant();
            string result = "en-us";
            try
            {
                Config = XElement.Load(ConfigFile);
                var section = FindSection(LanguageFolder, Config);
                var item = FindItem(lang, section);

                if (item == null)
                {
                    string[] ss = lang.Split('-');
                    lang = ss[0];
                    item = FindItem(lang, section);
                }

                if (item != null)
                    result = string.IsNullOrWhiteSpace(GetValue(item)) ? lang : GetValue(item);

            }
            catch { }
            Language = result;



            // For example lang/fr.xml, resolved against the current directory.
            FilePath = Path.GetFullPath(Path.Combine(LanguageFolder, result + ".xml"));

            // Root is assigned before LoadAll because GetValueBy reads it. LoadAll marks
            // FileChanged, so SaveChanges creates the file.
            if (!File.Exists(FilePath))
            {
                Root = new XElement("root");
                InfoManager.LoadAll();
            }
            else
                Root = XElement.Load(FilePath);
        }

        /// <summary>
        /// FilePath is already absolute, so Path.Combine returns it unchanged. The directory that
        /// gets created is lang under the current directory.
        /// </summary>
        public static void SaveChanges()
        {
            if (Root != null && FileChanged)
            {
                Directory.CreateDirectory(LanguageFolder);
                Root.Save(Path.Combine(LanguageFolder, FilePath));
                FileChanged = false;
            }
        }
    }
}
