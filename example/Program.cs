/*
 * Runs a windowless host. Main composes a Program through MefManager to fill its import lists,
 * calls Action on each shortcut message, edits the greeting settings through a clone, then
 * disposes each plug-in. The IControlManager members do nothing or return null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace WELNEVEL.Framework.Rawe.Core.Example
{
    /// <summary>
    /// A host without windows: MefManager composes it, it exports the IControlManager that
    /// plug-ins import and imports the plug-ins and shortcut messages.
    /// Not discoverable, so the entry assembly's catalog does not export a second one.
    /// </summary>
    [PartNotDiscoverable]
    [Export(typeof(IControlManager))]
    public class Program : IControlManager
    {
        [ImportMany]
        public IEnumerable<ISinglePlugin> Plugins { get; set; }

        [ImportMany]
        public IEnumerable<IShortcutMessage> ShortcutMessages { get; set; }

        public static void Main()
        {
            Program program = new Program();
            // Compose must run before the loops below, since until then Plugins and
            // ShortcutMessages are unset.
            MefManager.Instance.Compose(program);

            foreach (IShortcutMessage message in program.ShortcutMessages)
            {
                message.Action();
            }

            GreetingSettings settings = GreetingSettings.Instance;
            settings.Updated += (sender, e) => Console.WriteLine("Settings updated, greeting: " + settings.Greeting);
            // The edit goes to a clone, so the shared Instance changes only when Update is given
            // the copy.
            GreetingSettings copy = (GreetingSettings)settings.Clone();
            copy.Greeting = "Hello again";
            settings.Update(copy);

            foreach (ISinglePlugin plugin in program.Plugins)
            {
                // Disposing lets plug-ins drop their event registrations, as GreetingPlugin does
                // through ReleaseEventHandler.
                plugin.Dispose();
            }
        }

        #region IControlManager interface
        public void ChangeWindowVisibility(IPluginWindow window, bool show = false)
        {
        }

        public void ResetWindows()
        {
        }

        public MenuControl GetMenuControl(Type type)
        {
            return null;
        }

        public ItemsControl GetRibbonParentControl(MenuControl parent)
        {
            return null;
        }

        public Control GetRibbonControl(string path)
        {
            return null;
        }
        #endregion
    }
}
