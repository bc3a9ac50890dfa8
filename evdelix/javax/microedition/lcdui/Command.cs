/*
 * Holds a command's label, type and priority as given at construction; no setters exist.
 */
namespace evdelix.javax.microedition.lcdui
{
    public class Command
    {

        string label;

        int commandType;

        int priority;

        string shortLabel;

        public Command(string label, int commandType, int priority)
        {
            this.label = label;
            this.commandType = commandType;
            this.priority = priority;
        }
        /// <summary>
        /// The long label fills the same field the three-argument form uses, so getLongLabel
        /// returns it either way; shortLabel stays null in the other form.
        /// </summary>
        public Command(string shortLabel, string longLabel, int commandType, int priority)
        {
            label = longLabel;
            this.shortLabel = shortLabel;
            this.commandType = commandType;
            this.priority = priority;
        }

        public string getLongLabel()
        {
            return label;
        }

        public int getCommandType()
        {
            return commandType;
        }

        public int getPriority()
        {
            return priority;
        }
    }
}
