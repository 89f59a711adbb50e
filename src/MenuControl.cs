/*
 * Base for menu entries that MEF exports as shared parts. Each instance fetches its control and
 * registration from the subclass once, normally when MEF reports imports satisfied. A
 * double-checked lock makes concurrent first reads agree. Static helpers find the exported
 * instance of a given type and split a registration path on "/", treating null, empty or "/" as
 * the root.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Controls.Primitives;
using WELNEVEL.SystemEx;
using NLog;

namespace WELNEVEL.Framework.Rawe.Core
{
    [InheritedExport]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public abstract class MenuControl : IPartImportsSatisfiedNotification
    {
        public const string PATH_SEPARATOR = "/";

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Guards the single call of GetRegistrationControl and GetRegistration.
        /// </summary>
        private volatile object _locker = new object();
        private FrameworkElement _control = null;
        private MenuControlRegistration _registration;
        private bool _isInitialized = false;
        protected abstract System.Windows.FrameworkElement GetRegistrationControl();
        protected abstract MenuControlRegistration GetRegistration();

        public void OnImportsSatisfied()
        {
            SetRegistration();
        }

        public static MenuControl GetMenuControl(Type type)
        {
            MefManager mefManager = WELNEVEL.SystemEx.Singleton<MefManager>.Instance;
            
            if (mefManager.Container == null)
            {
                return null;
            }

            // Matches by full type name rather than Type identity; SingleOrDefault throws if two
            // exported controls share that name.
            return mefManager.Container.GetExportedValues<MenuControl>().SingleOrDefault(c => c.GetType().FullName.Equals(type.FullName));
        }

        public static bool IsRooted(string path)
        {
            // Example: null, "" and "/" count as rooted, while "/File" does not.
            return string.IsNullOrEmpty(path) || path == PATH_SEPARATOR;
        }

        public static string[] PathElements(string path)
        {
            // Empty segments are dropped, so "/File//Open/" yields ["File", "Open"] and "/" yields
            // an empty array.
            return path == null ? new string[] { } : path.Split(new string[] { PATH_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
        }

        public FrameworkElement Control
        {
            get
            {
                // Reading before OnImportsSatisfied is logged as an error but still works, because
                // SetRegistration initializes on demand.
                if (!_isInitialized)
                    logger.Error("OnImportsSutisfied has not been called");

                SetRegistration();
                return _control;
            }
        }

        public MenuControlRegistration Registration
        {
            get
            {
                if (!_isInitialized)
                    logger.Error("OnImportsSutisfied has not been called");

                SetRegistration();
                return _registration;
            }
        }

        public bool IsRooted()
        {
            return IsRooted(Registration.Path);
        }

        public string[] PathElements()
        {
            return PathElements(Registration.Path);
        }

        private void SetRegistration()
        {
            if (!_isInitialized)
            {
                lock (_locker)
                {
                    // The second check inside the lock stops a thread that waited for the lock
                    // from calling the subclass factories again.
                    if (!_isInitialized)
                    {
                        _control = this.GetRegistrationControl();
                        _registration = this.GetRegistration();
                        _isInitialized = true;
                    }
                }
            }
        }
    }
}
