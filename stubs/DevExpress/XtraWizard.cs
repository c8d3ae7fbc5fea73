// Stand-in for DevExpress.XtraWizard (DevExpress WinForms, not served): a wizard panel that shows one
// page at a time with Back, Next/Finish and Cancel buttons, on WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    public class WizardCommandButtonClickEventArgs : EventArgs
    {
        public WizardCommandButtonClickEventArgs(BaseWizardPage page)
        {
            Page = page;
        }

        public BaseWizardPage Page { get; private set; }

        /// <summary>
        /// Set by a handler to keep the wizard on its page.
        /// </summary>
        public bool Handled { get; set; }
    }

    public class BaseWizardPage : Panel
    {
        bool allowNext = true;
        bool included = true;

        internal WizardControl Owner;

        public bool AllowNext
        {
            get { return allowNext; }
            set { allowNext = value; Owner?.UpdateButtons(); }
        }

        /// <summary>
        /// False leaves the page out of the wizard (it is skipped).
        /// </summary>
        public new bool Visible
        {
            get { return included; }
            set { included = value; Owner?.UpdateButtons(); }
        }
    }

    public class WizardPage : BaseWizardPage
    {
        string description = "";

        /// <summary>
        /// Shown in the wizard's header while the page is selected.
        /// </summary>
        public string DescriptionText
        {
            get { return description; }
            set { description = value; Owner?.UpdateButtons(); }
        }
    }

    public class WizardPageCollection : List<BaseWizardPage>
    {
        readonly WizardControl owner;

        internal WizardPageCollection(WizardControl owner)
        {
            this.owner = owner;
        }

        public new void AddRange(IEnumerable<BaseWizardPage> pages)
        {
            foreach (BaseWizardPage page in pages)
            {
                Add(page);
                page.Owner = owner;
                page.Dock = DockStyle.Fill;
                if (!owner.Controls.Contains(page))
                    owner.Controls.Add(page);
            }
            owner.SelectedPageIndex = Math.Max(owner.SelectedPageIndex, 0);
        }
    }

    public class WizardAppearanceCollection
    {
        public AppearanceObject Page { get; } = new AppearanceObject();
    }

    /// <summary>
    /// Next runs NextClick and, unless a handler set Handled, moves to the next included page; on the
    /// last included page the button is Finish: FinishClick runs and, unless cancelled, the form
    /// closes with DialogResult.OK. Cancel closes it with DialogResult.Cancel.
    /// </summary>
    public class WizardControl : Panel, ISupportInitialize
    {
        readonly Label header = new Label { Dock = DockStyle.Top, Height = 30, Padding = new Padding(6) };
        readonly Panel buttonBar = new Panel { Dock = DockStyle.Bottom, Height = 40 };
        readonly Button btnBack = new Button { Name = "btnBack", Text = "< Back", Size = new Size(80, 25) };
        readonly Button btnNext = new Button { Name = "btnNext", Text = "Next >", Size = new Size(80, 25) };
        readonly Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Size = new Size(80, 25) };
        string nextText = "Next >";
        string finishText = "Finish";
        int selectedIndex = -1;

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            btnBack.Anchor = btnNext.Anchor = btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            buttonBar.Controls.AddRange(new Control[] { btnBack, btnNext, btnCancel });
            buttonBar.Resize += (s, e) =>
            {
                btnCancel.Location = new Point(buttonBar.Width - 90, 8);
                btnNext.Location = new Point(buttonBar.Width - 180, 8);
                btnBack.Location = new Point(buttonBar.Width - 265, 8);
            };
            Controls.Add(buttonBar);
            Controls.Add(header);
            Appearance.Page.Changed += (s, e) =>
            {
                foreach (BaseWizardPage page in Pages)
                    page.BackColor = Appearance.Page.BackColor;
            };
            btnNext.Click += (s, e) => Next();
            btnBack.Click += (s, e) => Move(-1);
            btnCancel.Click += (s, e) => Close(DialogResult.Cancel);
        }

        public event WizardCommandButtonClickEventHandler NextClick;
        public event CancelEventHandler FinishClick;

        public WizardPageCollection Pages { get; private set; }
        public WizardAppearanceCollection Appearance { get; } = new WizardAppearanceCollection();
        /// <summary>
        /// Kept but never applied to the controls in this stub, unlike DevExpress, which paints the
        /// wizard with the chosen skin or style.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public string NextText
        {
            get { return nextText; }
            set { nextText = value; UpdateButtons(); }
        }

        public string FinishText
        {
            get { return finishText; }
            set { finishText = value; UpdateButtons(); }
        }

        public string PreviousText
        {
            get { return btnBack.Text; }
            set { btnBack.Text = value; }
        }

        public string CancelText
        {
            get { return btnCancel.Text; }
            set { btnCancel.Text = value; }
        }

        public BaseWizardPage SelectedPage
        {
            get { return selectedIndex >= 0 && selectedIndex < Pages.Count ? Pages[selectedIndex] : null; }
        }

        public int SelectedPageIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                for (int i = 0; i < Pages.Count; i++)
                    ((Control)Pages[i]).Visible = i == value;
                SelectedPage?.BringToFront();
                UpdateButtons();
            }
        }

        int Step(int direction)
        {
            for (int i = selectedIndex + direction; i >= 0 && i < Pages.Count; i += direction)
                if (Pages[i].Visible)
                    return i;
            return -1;
        }

        void Move(int direction)
        {
            int index = Step(direction);
            if (index >= 0)
                SelectedPageIndex = index;
        }

        void Next()
        {
            if (Step(1) < 0)
            {
                CancelEventArgs finish = new CancelEventArgs();
                FinishClick?.Invoke(this, finish);
                if (!finish.Cancel)
                    Close(DialogResult.OK);
                return;
            }
            WizardCommandButtonClickEventArgs args = new WizardCommandButtonClickEventArgs(SelectedPage);
            NextClick?.Invoke(this, args);
            if (!args.Handled)
                Move(1);
        }

        void Close(DialogResult result)
        {
            Form form = FindForm();
            if (form == null)
                return;
            form.DialogResult = result;
            if (!form.Modal)
                form.Close();
        }

        internal void UpdateButtons()
        {
            bool last = Step(1) < 0;
            btnNext.Text = last ? finishText : nextText;
            btnNext.Enabled = SelectedPage == null || SelectedPage.AllowNext;
            btnBack.Enabled = Step(-1) >= 0;
            // Only the description shows in this stub's header. DevExpress also shows the page's
            // Text as a title above it.
            header.Text = (SelectedPage as WizardPage)?.DescriptionText;
        }

        /// <summary>
        /// Empty here, unlike DevExpress, where these bracket initialization.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
