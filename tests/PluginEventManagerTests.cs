/*
 * Tests PluginEventManager on its own and inside a MEF container together with a ShortcutMessage.
 * RecordingHandler logs each event it receives and can be told to throw after logging, and
 * RecordingCommand counts its executions. The tests cover binding by name, both ways of releasing,
 * the wrapping of handler failures, and how a ShortcutMessage chooses between raising its event
 * and running its command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Input;
using Xunit;

namespace WELNEVEL.Framework.Rawe.Core.Tests
{
    public class PluginEventManagerTests
    {
        /// <summary>
        /// The event is logged before Failure is thrown, so a failing handler still shows it was
        /// reached.
        /// </summary>
        private class RecordingHandler : IEventHandler
        {
            public readonly List<PluginEvent> Received = new List<PluginEvent>();
            public Exception Failure;

            public void NotifyEvent(IPluginInfo sender, PluginEvent e)
            {
                Received.Add(e);
                if (Failure != null)
                {
                    throw Failure;
                }
            }
        }

        /// <summary>
        /// CanExecute always returns true and CanExecuteChanged ignores subscribers, so only
        /// Execute matters here.
        /// </summary>
        private class RecordingCommand : ICommand
        {
            public int Executed;

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                Executed++;
            }
        }

        /// <summary>
        /// Command stays null until NextCommand is set, so one instance covers both outcomes of
        /// Action.
        /// </summary>
        public class GreetMessage : ShortcutMessage
        {
            public ICommand NextCommand;

            public override string Name
            {
                get { return "Test.Greet"; }
            }

            public override string Description
            {
                get { return null; }
            }

            public override ICommand Command
            {
                get { return NextCommand; }
            }
        }

        [Fact]
        public void RaisesToHandlersBoundToTheNameUntilReleased()
        {
            PluginEventManager manager = new PluginEventManager();
            RecordingHandler first = new RecordingHandler();
            RecordingHandler second = new RecordingHandler();
            RecordingHandler other = new RecordingHandler();
            manager.RegisterEvent(first, "a");
            manager.RegisterEvent(second, "a");
            manager.RegisterEvent(other, "b");

            // Only the two handlers bound to "a" are notified, and other, bound to "b", receives
            // nothing.
            manager.RaiseEvent(this, new PluginEvent("a"));

            Assert.Single(first.Received);
            Assert.Single(second.Received);
            Assert.Empty(other.Received);

            // The handlers are released in two ways: first only from "a", second from every name.
            // The next raise therefore reaches no one, and each count stays at one.
            manager.ReleaseEvent(first, "a");
            manager.ReleaseEventHandler(second);
            manager.RaiseEvent(this, new PluginEvent("a"));

            Assert.Single(first.Received);
            Assert.Single(second.Received);
        }

        [Fact]
        public void HandlerFailureIsWrapped()
        {
            PluginEventManager manager = new PluginEventManager();
            RecordingHandler handler = new RecordingHandler { Failure = new InvalidOperationException() };
            manager.RegisterEvent(handler, "a");

            // The wrapper keeps the handler's own exception as InnerException, which is checked by
            // reference.
            PluginEventException ex = Assert.Throws<PluginEventException>(() => manager.RaiseEvent(this, new PluginEvent("a")));

            Assert.Same(handler.Failure, ex.InnerException);
        }

        [Fact]
        public void ShortcutMessageRaisesItsEventOrExecutesItsCommand()
        {
            CompositionContainer container = new CompositionContainer(new TypeCatalog(typeof(PluginEventManager), typeof(GreetMessage)));
            IShortcutMessage message = container.GetExportedValue<IShortcutMessage>();
            RecordingHandler handler = new RecordingHandler();
            // The handler is bound on the container's shared IPluginEventManager export, which is
            // how the message's raised event reaches it.
            container.GetExportedValue<IPluginEventManager>().RegisterEvent(handler, "Test.Greet");

            // With NextCommand still null, Action raises an event named after the message's Name.
            message.Action();

            Assert.Equal("Test.Greet", Assert.Single(handler.Received).Name);

            RecordingCommand command = new RecordingCommand();
            ((GreetMessage)message).NextCommand = command;
            // Once a command is set, Action executes that command instead: it runs once, and the
            // handler still holds only the first event.
            message.Action();

            Assert.Equal(1, command.Executed);
            Assert.Single(handler.Received);
        }
    }
}
