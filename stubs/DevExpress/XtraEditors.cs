// Stand-in for DevExpress.XtraEditors (DevExpress WinForms, not served): the editors, labels, groups,
// radio groups, combo boxes, checked lists and the message box that the 003 wizards use, each on the
// matching WinForms control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Each editor derives from the matching WinForms control and maps its DevExpress-style members
    /// onto it. Properties objects keep a reference to the owning control. AppearanceObject changes
    /// reach the control through the Changed event. The item collections for radio groups and
    /// checked lists add a WinForms button or list entry for each item and keep the check state in
    /// step both ways.
    /// </summary>
    public enum LabelAutoSizeMode { Default, None }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance.Changed += (s, e) => BackColor = Appearance.BackColor;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// A modal box with the text and an OK button (the only buttons the callers ask for).
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The buttons and icon arguments are ignored in this stub, which always shows a plain
            // form with one OK button; DevExpress shows the requested buttons and icon.
            using (Form form = new Form())
            {
                form.Name = "XtraMessageBox";
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(360, 120);
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(new Label { Name = "lblMessage", Text = text, Dock = DockStyle.Fill, Padding = new Padding(12) });
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                return form.ShowDialog();
            }
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        /// <summary>
        /// In this stub the value is always stored and returned as the Text string, whereas a
        /// DevExpress TextEdit keeps the object that was assigned, such as a number.
        /// </summary>
        public object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) =>
            {
                if (Appearance.BackColor != Color.Empty)
                    BackColor = Appearance.BackColor;
                Image = Appearance.Image;
            };
            MouseEnter += (s, e) => Image = Appearance.HoverImage ?? Appearance.Image;
            MouseLeave += (s, e) => Image = Appearance.Image;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None; }
            set { AutoSize = value != LabelAutoSizeMode.None; }
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        string caption = "";
        bool showCaption = true;

        public GroupControl()
        {
            Appearance.Changed += (s, e) => BackColor = Appearance.BackColor;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public bool ShowCaption
        {
            get { return showCaption; }
            set { showCaption = value; base.Text = value ? caption : ""; }
        }

        public override string Text
        {
            get { return base.Text; }
            set { caption = value ?? ""; base.Text = showCaption ? caption : ""; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// One radio button per item, stacked; SelectedIndex is -1 until one is chosen.
    /// </summary>
    public class RadioGroup : Panel
    {
        int selectedIndex = -1;

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup(this);
        }

        public event EventHandler SelectedIndexChanged;

        public RepositoryItemRadioGroup Properties { get; private set; }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value == selectedIndex)
                    return;
                selectedIndex = value;
                for (int i = 0; i < Properties.Items.Count; i++)
                    Properties.Items[i].Button.Checked = i == value;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void AddButton(RadioGroupItem item)
        {
            int index = Properties.Items.Count - 1;
            // Buttons are stacked 28 pixels apart from the top left, whatever the control's size,
            // whereas DevExpress spreads the items over the control's area.
            item.Button.Location = new Point(8, 8 + 28 * index);
            item.Button.AutoSize = true;
            item.Button.CheckedChanged += (s, e) =>
            {
                if (item.Button.Checked)
                    SelectedIndex = Properties.Items.IndexOf(item);
            };
            Controls.Add(item.Button);
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; private set; }
    }

    /// <summary>
    /// EditValue names the item to select; it is applied again once the items are in (EndInit).
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        object editValue;

        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; private set; }
        public bool EnterMoveNextControl { get; set; }

        public object EditValue
        {
            get { return SelectedItem ?? editValue; }
            set
            {
                editValue = value;
                // A value that is not among the Items is kept but not shown in this stub, whereas
                // DevExpress shows it as the editor's text.
                if (Items.Contains(value))
                    SelectedItem = value;
            }
        }
    }

    /// <summary>
    /// A checked list whose items keep their own check state (CheckedListBoxItem.CheckState).
    /// </summary>
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public CheckedListBoxControl()
        {
            Items = new CheckedListBoxItemCollection(this);
            CheckOnClick = true;
            ItemCheck += (s, e) => Items[e.Index].State = e.NewValue;
        }

        public new CheckedListBoxItemCollection Items { get; private set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
        }

        /// <summary>
        /// The item at index, null past the end.
        /// </summary>
        public object GetItem(int index)
        {
            return index >= 0 && index < Items.Count ? Items[index] : null;
        }

        public new CheckState GetItemCheckState(int index)
        {
            return Items[index].CheckState;
        }

        public new bool GetItemChecked(int index)
        {
            return Items[index].CheckState == CheckState.Checked;
        }

        public new void SetItemChecked(int index, bool value)
        {
            Items[index].CheckState = value ? CheckState.Checked : CheckState.Unchecked;
        }

        internal void ShowState(CheckedListBoxItem item)
        {
            int index = Items.IndexOf(item);
            if (index >= 0 && base.GetItemCheckState(index) != item.CheckState)
                base.SetItemCheckState(index, item.CheckState);
        }

        internal CheckedListBox.ObjectCollection BaseItems
        {
            get { return base.Items; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class CheckedListBoxItemCollection
    {
        readonly CheckedListBoxControl owner;
        readonly List<CheckedListBoxItem> items = new List<CheckedListBoxItem>();

        internal CheckedListBoxItemCollection(CheckedListBoxControl owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public CheckedListBoxItem this[int index]
        {
            get { return items[index]; }
            set
            {
                items[index] = value;
                value.Owner = owner;
                owner.BaseItems[index] = value;
                owner.ShowState(value);
            }
        }

        public int Add(CheckedListBoxItem item)
        {
            items.Add(item);
            item.Owner = owner;
            owner.BaseItems.Add(item);
            owner.ShowState(item);
            return items.Count - 1;
        }

        public int IndexOf(CheckedListBoxItem item)
        {
            return items.IndexOf(item);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder }
    public enum ButtonPredefines { Combo }
    public enum TextEditStyles { Standard, DisableTextEditor }

    /// <summary>
    /// A button of an editor; the WinForms controls draw their own.
    /// </summary>
    public class EditorButton
    {
        public EditorButton()
        {
        }

        /// <summary>
        /// The kind is ignored in this stub; DevExpress creates a button of that predefined kind,
        /// such as the combo box's drop-down arrow.
        /// </summary>
        public EditorButton(ButtonPredefines kind)
        {
        }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    public class RadioGroupItem
    {
        internal readonly RadioButton Button = new RadioButton();

        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; set; }

        public string Description
        {
            get { return Button.Text; }
            set { Button.Text = value; }
        }
    }

    public class RadioGroupItemCollection : List<RadioGroupItem>
    {
        readonly RadioGroup owner;

        internal RadioGroupItemCollection(RadioGroup owner)
        {
            this.owner = owner;
        }

        public new void AddRange(IEnumerable<RadioGroupItem> items)
        {
            foreach (RadioGroupItem item in items)
            {
                Add(item);
                owner.AddButton(item);
            }
        }
    }

    public class CheckedListBoxItem
    {
        CheckState state;

        internal CheckedListBoxControl Owner;

        public object Value { get; set; }

        public CheckState CheckState
        {
            get { return state; }
            set
            {
                state = value;
                Owner?.ShowState(this);
            }
        }

        internal CheckState State
        {
            set { state = value; }
        }

        public override string ToString()
        {
            return Convert.ToString(Value);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        readonly TextBox owner;

        public RepositoryItemTextEdit(TextBox owner)
        {
            this.owner = owner;
        }

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public int MaxLength
        {
            get { return owner.MaxLength; }
            set { owner.MaxLength = value; }
        }
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }
    }

    /// <summary>
    /// A whole-number grid editor: the grid refuses values outside MinValue..MaxValue.
    /// </summary>
    public class RepositoryItemSpinEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public MaskProperties Mask { get; } = new MaskProperties();
        public bool IsFloatValue { get; set; } = true;
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup(RadioGroup owner)
        {
            Items = new RadioGroupItemCollection(owner);
        }

        public RadioGroupItemCollection Items { get; private set; }
        public BorderStyles BorderStyle { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        readonly CheckBox owner;

        public RepositoryItemCheckEdit(CheckBox owner)
        {
            this.owner = owner;
        }

        public bool AutoWidth
        {
            get { return owner.AutoSize; }
            set { owner.AutoSize = value; }
        }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        readonly ComboBoxEdit owner;

        public RepositoryItemComboBox(ComboBoxEdit owner)
        {
            this.owner = owner;
        }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public ComboBox.ObjectCollection Items
        {
            get { return owner.Items; }
        }

        public TextEditStyles TextEditStyle
        {
            get { return owner.DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard; }
            set { owner.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public override void EndInit()
        {
            owner.EditValue = owner.EditValue;
        }
    }
}
