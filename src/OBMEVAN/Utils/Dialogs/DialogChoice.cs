/*
 * Plain data for one dialog option. MultiChoiceDialog displays its title and description and
 * requires ChoiceId to be unique within one Show call.
 */
namespace OBMEVAN.Utils.Dialogs
{
    public class DialogChoice
    {
        public DialogChoice() { }

        public DialogChoice(int id, string title, string description)
        {
            ChoiceId = id;
            ChoiceTitle = title;
            ChoiceDescription = description;
        }

        public int ChoiceId { get; set; }

        public string ChoiceTitle { get; set; }

        public string ChoiceDescription { get; set; }
    }
}
