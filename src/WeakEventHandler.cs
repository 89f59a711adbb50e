using System;
using System.Reflection;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// Extension methods that turn event handlers into weak ones.
    /// </summary>
    public static class WeakEventHandlerExtensions
    {
        /// <summary>
        /// Returns a handler that holds the subscriber weakly and unregisters itself through
        /// unregister once the subscriber has been collected
        /// </summary>
        public static EventHandler<TEventArgs> MakeWeak<TEventArgs>(this EventHandler<TEventArgs> eventHandler, Action<EventHandler<TEventArgs>> unregister)
        {
            // A static method has no subscriber to hold.
            if (eventHandler.Target == null)
            {
                return eventHandler;
            }

            return new WeakEventHandler<TEventArgs>(eventHandler, unregister).Handler;
        }
    }

    /// <summary>
    /// Calls a handler's method on its subscriber while the subscriber lives.
    /// </summary>
    internal sealed class WeakEventHandler<TEventArgs>
    {
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private Action<EventHandler<TEventArgs>> _unregister;

        public WeakEventHandler(EventHandler<TEventArgs> eventHandler, Action<EventHandler<TEventArgs>> unregister)
        {
            _target = new WeakReference(eventHandler.Target);
            _method = eventHandler.Method;
            _unregister = unregister;
            Handler = Invoke;
        }

        public EventHandler<TEventArgs> Handler { get; private set; }

        private void Invoke(object sender, TEventArgs e)
        {
            object target = _target.Target;
            if (target != null)
            {
                ((EventHandler<TEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<TEventArgs>), target, _method))(sender, e);
            }
            else if (_unregister != null)
            {
                _unregister(Handler);
                _unregister = null;
            }
        }
    }
}
