using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace WELNEVEL.Framework.Rawe.Core.Example
{
    /// <summary>
    /// Settings of the greeting plug-in, exported under its own type so that Instance finds it.
    /// </summary>
    [Export]
    public class GreetingSettings : APluginProperties<GreetingSettings>
    {
        public string Greeting = "Hello";

        public override IPluginInfo GetPluginInfo()
        {
            return null;
        }

        public override UserControl GetControl()
        {
            return null;
        }
    }
}
