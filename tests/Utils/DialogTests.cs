/*
 * Drives MultiChoiceDialog through Modal.Drive: the timer step finds controls on the open form,
 * ticks its checkbox and clicks a choice label or presses its button, and the test then reads
 * DialogResult, SelectedChoice and IsSameAction. The same instance is shown twice to check that
 * state is reset between shows. A list that repeats a choice id is rejected.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using OBMEVAN.Utils.Dialogs;
using Xunit;

namespace OBMEVAN.Tests.Utils
{
    /// <summary>
    /// Joins the Utils collection, which runs alone because WinForms state is process-wide.
    /// </summary>
    [Collection("Utils")]
    public class DialogTests
    {
        /// <summary>
        /// Ids must differ; the step finds a choice by the label's text, such as "Replace".
        /// </summary>
        static readonly DialogChoice[] Choices =
        {
            new DialogChoice(1, "Skip", "Keep the user on the device"),
            new DialogChoice(2, "Replace", "Overwrite it with the database's"),
            new DialogChoice(3, "Keep both", "Add the user under a new number"),
        };

        [Fact]
        public void ShowReturnsTheClickedChoiceAndSameAction()
        {
            MultiChoiceDialog dialog = new MultiChoiceDialog();
            DialogResult result;
            using (Modal.Drive<MultiChoiceDialog>(f =>
            {
                // Single() fails unless the form holds exactly one checkbox; ticking it sets
                // IsSameAction.
                Modal.All(f).OfType<CheckBox>().Single().Checked = true;
                // Labels have no PerformClick, so Modal.Click raises the click through
                // Control.OnClick.
                Modal.Click(Modal.All(f).OfType<Label>().Single(l => l.Text == "Replace"));
                return true;
            }))
                result = dialog.Show("Conflict", "The user exists", Choices);
            Assert.Equal(DialogResult.OK, result);
            // SelectedChoice is the id of the clicked choice, 2 for "Replace".
            Assert.Equal(2, dialog.SelectedChoice);
            Assert.True(dialog.IsSameAction);

            // Shown again, the last choice and the checkbox are reset; Cancel closes it.
            using (Modal.Drive<MultiChoiceDialog>(f =>
            {
                // The form is expected to hold exactly one Button, and pressing it ends with
                // Cancel.
                Modal.All(f).OfType<Button>().Single().PerformClick();
                return true;
            }))
                result = dialog.Show("Conflict", "The user exists", Choices);
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Null(dialog.SelectedChoice);
            Assert.False(dialog.IsSameAction);
        }

        [Fact]
        public void SameChoiceIdTwiceThrows()
        {
            // ThrowsAny accepts any exception type; only the message is checked.
            Exception ex = Assert.ThrowsAny<Exception>(() => new MultiChoiceDialog().Show("t", "d",
                new[] { new DialogChoice(1, "a", ""), new DialogChoice(1, "b", "") }));
            Assert.Equal("The added option must be different from the existing options", ex.Message);
        }
    }
}
