/*
 * Shows one DialogChoice as a clickable tile. The two labels take the choice's title and
 * description, and the background turns LemonChiffon under the pointer. A click on any child label
 * raises ChoiceClicked with the tile as sender.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace OBMEVAN.Utils.Dialogs
{
    internal partial class ChoiceControl : UserControl
    {
        public ChoiceControl(DialogChoice choice)
        {
            InitializeComponent();
            _Choice = choice;

            // The labels cover the tile, so each child forwards its clicks and hover to the tile's
            // own handlers.
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Click += new EventHandler(ctrl_Click);
                ctrl.MouseEnter += new EventHandler(ChoiceControl_MouseEnter);
                ctrl.MouseLeave += new EventHandler(ChoiceControl_MouseLeave);
            }
            BindControl();
        }

        private DialogChoice _Choice;

        public DialogChoice Choice
        {
            get { return _Choice; }
        }

        #region Event

        void ctrl_Click(object sender, EventArgs e)
        {
            if (ChoiceClicked != null)
            {
                // The sender is the tile, not the clicked label, so handlers can read Choice from
                // it.
                ChoiceClicked(this, e);
            }
        }

        public event ChoiceClickedEventHandler ChoiceClicked;
        #endregion

        public delegate void ChoiceClickedEventHandler(object sender, EventArgs e);

        private void BindControl()
        {
            // A null choice empties both labels instead of leaving the designer's placeholder
            // texts.
            if (Choice != null)
            {
                lblTitle.Text = _Choice.ChoiceTitle;
                lblDescription.Text = _Choice.ChoiceDescription;
            }
            else
            {
                lblTitle.Text = "";
                lblDescription.Text = "";
            }
        }

        private void ChoiceControl_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = Color.LemonChiffon;
        }

        private void ChoiceControl_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
        }
    }
}
