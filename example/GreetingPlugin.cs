using System;

namespace WELNEVEL.Framework.Rawe.Core.Example
{
    /// <summary>
    /// A plug-in that listens to the greet event and prints what it receives.
    /// </summary>
    public class GreetingPlugin : SinglePlugin
    {
        public override string Title
        {
            get { return "Greeting"; }
        }

        public override void OnImportsSatisfied()
        {
            _eventManager.RegisterEvent(this, GreetMessage.EventName);
        }

        public override void NotifyEvent(IPluginInfo sender, PluginEvent e)
        {
            Console.WriteLine(Title + " received event " + e.Name);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _eventManager.ReleaseEventHandler(this);
            }
        }
    }
}
