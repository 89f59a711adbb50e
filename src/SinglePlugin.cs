/*
 * Base for plugins into which MEF injects an event manager and a control manager. It implements
 * the dispose pattern and fixed metadata: Id and Name return the concrete type's full name, and
 * Description, Icon, Version and Dependencies return null. Subclasses supply Title, import
 * handling, event handling and the cleanup in Dispose(bool).
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using NLog;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// Base class for a plug-in that implements IPartImportsSatisfiedNotification
    /// and handles plug-in event notifications.
    /// </summary>
    public abstract class SinglePlugin : ISinglePlugin
    {
        [Import(typeof(IPluginEventManager))]
        protected IPluginEventManager _eventManager = null;
        [Import(typeof(IControlManager))]
        protected IControlManager _controlManager = null;

        protected bool disposed = false;

        ~SinglePlugin()
        {
            DisposeImpl(false);
        }

        /// <summary>
        /// Dispose(bool) runs at most once, whichever of Dispose() and the finalizer comes first;
        /// disposing is true only on the Dispose() path and false from the finalizer.
        /// </summary>
        private void DisposeImpl(bool disposing)
        {
            if(!disposed)
            {
                Dispose(disposing);
            }

            disposed = true;
        }

        protected abstract void Dispose(bool disposing);

        public void Dispose()
        {
            DisposeImpl(true);
            // Finalization is suppressed after explicit disposal, so the finalizer does not reach
            // DisposeImpl again.
            GC.SuppressFinalize(this);
        }

        #region IPlugin interface

        public string Id
        {
            get { return Name; }
        }

        public string Name
        {
            // Example: a subclass Plugins.Foo gets "Plugins.Foo" as both Name and Id.
            get { return this.GetType().FullName; }
        }

        public string Description
        {
            get { return null; }
        }

        public Bitmap Icon
        {
            get { return null; }
        }

        public string Version
        {
            get { return null; }
        }

        public abstract string Title { get; }
        public PluginDependence[] Dependencies
        {
            get { return null; }
        }
        #endregion

        #region IPartImportsSatisfiedNotification interface
        public abstract void OnImportsSatisfied();
        #endregion

        #region IEventHandler interface
        public abstract void NotifyEvent(IPluginInfo sender, PluginEvent e);
        #endregion
    }
}
