/*
 * Keeps a map from event name to the handlers bound to it and calls those handlers when an event
 * of that name is raised. RegisterEvent, ReleaseEvent and ReleaseEventHandler change the map under
 * one lock, and RaiseEvent reads it under the same lock but calls the handlers outside it, on a
 * snapshot. Each name keeps its handlers in registration order, without duplicates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// Binds event handlers to plug-in event names and raises the events to them.
    /// One shared instance is exported to the container.
    /// </summary>
    [Export(typeof(IPluginEventManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PluginEventManager : IPluginEventManager
    {
        /// <summary>
        /// Guards every read and write of _handlers, so binding, releasing and raising from
        /// different threads see one consistent map.
        /// </summary>
        private readonly object _locker = new object();
        /// <summary>
        /// Keyed by event name with the default case-sensitive string comparison; a list emptied by
        /// releases stays in the map.
        /// </summary>
        private readonly Dictionary<string, List<IEventHandler>> _handlers = new Dictionary<string, List<IEventHandler>>();

        /// <summary>
        /// Handlers are notified in registration order; a sender that is not an IPluginInfo reaches
        /// them as null.
        /// </summary>
        public void RaiseEvent(object sender, PluginEvent e)
        {
            IEventHandler[] handlers;
            lock (_locker)
            {
                List<IEventHandler> list;
                if (!_handlers.TryGetValue(e.Name, out list))
                {
                    // No handler was ever bound to this name, so nothing is raised.
                    return;
                }

                // Handlers are called on a copy, so they may bind or release events meanwhile.
                handlers = list.ToArray();
            }

            // Runs outside the lock, so other threads can bind and release while handlers run.
            foreach (IEventHandler handler in handlers)
            {
                try
                {
                    handler.NotifyEvent(sender as IPluginInfo, e);
                }
                catch (Exception ex)
                {
                    // The first failure ends the loop: later handlers in the snapshot are not
                    // notified, and the handler's exception becomes InnerException.
                    throw new PluginEventException(string.Format("Handling of plug-in event '{0}' failed: {1}", e.Name, ex.Message), e, ex);
                }
            }
        }

        /// <summary>
        /// Binding is idempotent, so a handler registered twice for one name is still notified once
        /// per raise.
        /// </summary>
        public void RegisterEvent(IEventHandler handler, string name)
        {
            lock (_locker)
            {
                List<IEventHandler> list;
                if (!_handlers.TryGetValue(name, out list))
                {
                    list = new List<IEventHandler>();
                    _handlers.Add(name, list);
                }

                if (!list.Contains(handler))
                {
                    list.Add(handler);
                }
            }
        }

        /// <summary>
        /// Releasing from an unknown name, or a handler that is not bound, does nothing.
        /// </summary>
        public void ReleaseEvent(IEventHandler handler, string name)
        {
            lock (_locker)
            {
                List<IEventHandler> list;
                if (_handlers.TryGetValue(name, out list))
                {
                    list.Remove(handler);
                }
            }
        }

        /// <summary>
        /// Unbinds the handler from every name at once, as GreetingPlugin does when disposed.
        /// </summary>
        public void ReleaseEventHandler(IEventHandler handler)
        {
            lock (_locker)
            {
                foreach (List<IEventHandler> list in _handlers.Values)
                {
                    list.Remove(handler);
                }
            }
        }

        /// <summary>
        /// Only the bindings are cleared, so later RegisterEvent calls start filling a new map.
        /// </summary>
        public void Dispose()
        {
            lock (_locker)
            {
                _handlers.Clear();
            }
        }
    }
}
