/*
 * Shows a modal list of choice tiles and reports which one was clicked. Show resets the form,
 * builds one ChoiceControl per DialogChoice and blocks in ShowDialog. A tile click stores its
 * ChoiceId and closes with OK, while the optional Cancel button closes with Cancel. After Show
 * returns, SelectedChoice and IsSameAction hold the outcome until the next Show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utils;
using DevComponents.DotNetBar;

namespace OBMEVAN.Utils.Dialogs
{
    public partial class MultiChoiceDialog : Office2007Form
    {
        public enum MultiChoiceDialogButtons
        {
            None = 0,
            Cancel = 1
        }

        public MultiChoiceDialog()
        {
            InitializeComponent();
            LanguageHelper.LocaleForm(this, this.Name, false);
        }

        /// <summary>
        /// Stays null unless a tile was clicked.
        /// </summary>
        private int? _SelectedChoice = null;

        public System.Windows.Forms.DialogResult Show(string Title, string Description, DialogChoice[] Choices,
            MultiChoiceDialogButtons btns = MultiChoiceDialogButtons.Cancel, Form owner = null)
        {
            DialogResult result = System.Windows.Forms.DialogResult.None;

            // When called from another thread, Show reruns itself on the form's thread through
            // Invoke and returns that result.
            if (((Control)this).InvokeRequired)
            {
                ((Control)this).Invoke(new MethodInvoker(delegate() { result = Show(Title, Description, Choices, btns); }));
                return result;
            }
            else
            {
                // The same instance can be shown repeatedly, so the earlier tiles, selection,
                // checkbox and result are reset first.
                pnlChoices.Controls.Clear();
                ckbSameAction.Checked = false;
                _SelectedChoice = null;
                ((Form)this).DialogResult = DialogResult.None;

                this.Text = Title;
                this.lblDescription.Text = Description;
                if (Choices != null)
                {
                    var dictIds = new Dictionary<int, DialogChoice>();

                    // A later Top-docked control docks above earlier ones, so adding from the last
                    // element back lists the tiles in array order.
                    for (int i = Choices.Length - 1; i >= 0; i--)
                    {
                        if (!dictIds.ContainsKey(Choices[i].ChoiceId))
                        {
                            dictIds.Add(Choices[i].ChoiceId, Choices[i]);
                            ChoiceControl ctr = new ChoiceControl(Choices[i]);
                            this.pnlChoices.Controls.Add(ctr);
                            ctr.Dock = DockStyle.Top;
                            ctr.ChoiceClicked += new ChoiceControl.ChoiceClickedEventHandler(ctrChoice_ChoiceClicked);
                        }
                        else
                        {
                            // A repeated ChoiceId aborts Show before the dialog opens, and tiles
                            // added so far remain until the next Show.
                            throw new Exception(ShowMsgInfos.GetInfo("SameChoiceExists", "The added option must be different from the existing options"));
                        }
                    }
                }

                int iBtns = (int)btns;
                // Bit test: Cancel gives 1 & 1 = 1, so the button shows; None gives 0 and hides
                // it.
                this.btnCancel.Visible = ((iBtns & (int)MultiChoiceDialogButtons.Cancel) > 0);

                this.pnlChoices.AutoScroll = true;
                this.Owner = owner;
                if (owner != null && owner.InvokeRequired)
                {
                    owner.Invoke(new MethodInvoker(delegate() { result = ((Form)this).ShowDialog(); }));
                }
                else
                {
                    result = ((Form)this).ShowDialog();
                }
                return result;
            }
        }

        void ctrChoice_ChoiceClicked(object sender, EventArgs e)
        {
            var ctr = sender as ChoiceControl;
            if (ctr != null && ctr.Choice != null)
            {
                _SelectedChoice = ctr.Choice.ChoiceId;
            }
            // Setting DialogResult on the modal form closes it, and ShowDialog returns OK.
            base.DialogResult = DialogResult.OK;
        }

        public int? SelectedChoice
        {
            get { return _SelectedChoice; }
        }

        public bool IsSameAction
        {
            get
            {
                return ckbSameAction.Checked;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Ignore;
        }
    }
}
