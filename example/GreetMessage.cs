using System.Windows.Input;

namespace WELNEVEL.Framework.Rawe.Core.Example
{
    /// <summary>
    /// A shortcut message without a command, so its Action raises the greet event.
    /// </summary>
    public class GreetMessage : ShortcutMessage
    {
        public const string EventName = "Example.Greet";

        public override string Name
        {
            get { return EventName; }
        }

        public override string Description
        {
            get { return "Greets the plug-ins"; }
        }

        public override ICommand Command
        {
            get { return null; }
        }
    }
}
