/*
 * Carries a named plugin event with an optional CustomData payload and a keyed Data dictionary,
 * which the constructor always creates empty so callers can add entries at once.
 */
using System.Collections.Generic;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// Represents collection of information used to identify particular plugin events.
    /// </summary>
    public class PluginEvent
    {
        public PluginEvent(string name)
        {
            // A null name throws PluginEventException, while an empty string is accepted.
            if (name == null)
            {
                throw new PluginEventException("Event name can't be null reference");
            }

            Name = name;
            Data = new Dictionary<string, object>();
        }

        public string Name
        {
            get;
            private set;
        }

        public object CustomData
        {
            get;
            set;
        }

        public Dictionary<string, object> Data
        {
            get;
            private set;
        }
    }
}
