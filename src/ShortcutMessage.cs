/*
 * Base for shortcut actions that MEF exports as IShortcutMessage. Action executes the subclass
 * Command with a null parameter when one exists, and otherwise publishes a PluginEvent named after
 * Name through the imported event manager.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// Base class for shortcut messages.
    /// Message calls command, if command is implemented otherwise the message raises event.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [InheritedExport(typeof(IShortcutMessage))]
    public abstract class ShortcutMessage : IShortcutMessage
    {
        public abstract string Name { get; }
        public abstract string Description { get; }
        public virtual void Action()
        {
            if (Command == null)
            {
                RaiseEvent();
            }
            else
            {
                Command.Execute(null);
            }
        }

        public abstract ICommand Command { get; }

        protected virtual void RaiseEvent()
        {
            _eventManager.RaiseEvent(this, new PluginEvent(Name));
        }

        /// <summary>
        /// Null until MEF composes the part, so RaiseEvent depends on composition having happened
        /// first.
        /// </summary>
        [Import(typeof(IPluginEventManager))]
        protected IPluginEventManager _eventManager = null;
    }
}
