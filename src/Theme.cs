/*
 * Holds the current theme and a static registry of WPF content controls per ThemeType, together
 * with the resource source and assembly path each control needs. ThemeChanged subscribers are
 * stored as weak handlers, and OnThemeChanged records the new theme before raising the event. The
 * GetThemeResourceDictionary overloads load a ResourceDictionary from a given URI or from a
 * "/Assembly;component/source" path built from an assembly file name. Registered controls are held
 * through WeakReference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

namespace WELNEVEL.Framework.Rawe.Core
{
    public class ThemeChangedEventArgs : EventArgs
    {
        #region Constructors
        public ThemeChangedEventArgs(ThemeType theme)
        {
            Theme = theme;
        }
        #endregion
        #region Properties
        public ThemeType Theme { get; private set; }
        #endregion
    }

    public class Theme
    {
        #region Fields
        /// <summary>
        /// Updated only by OnThemeChanged; it stays at default(ThemeType) until the first change.
        /// </summary>
        protected static ThemeType Current;
        private static EventHandler<ThemeChangedEventArgs> _themeChanged;
        #endregion
        #region Events
        public static event EventHandler<ThemeChangedEventArgs> ThemeChanged
        {
            add
            {
                // Each handler is wrapped by MakeWeak, which receives a callback that removes the
                // wrapper from _themeChanged. Unsubscribing through this event throws
                // NotImplementedException, so removal goes through that callback.
                _themeChanged += value.MakeWeak(eh => _themeChanged -= eh);
            }

            remove
            {
                throw new NotImplementedException(
                    "Remove event is not implemented, because it is weak event reference.");
            }
        }
        #endregion
        #region Methods
        protected static void OnThemeChanged(ThemeChangedEventArgs themeChangedEventArgs)
        {
            Current = themeChangedEventArgs.Theme;
            EventHandler<ThemeChangedEventArgs> themeCh = _themeChanged;
            if (themeCh != null)
            {
                // The event is static, so the sender is null and handlers read the theme from the
                // args.
                themeCh(null, themeChangedEventArgs);
            }
        }

        public static ResourceDictionary GetThemeResourceDictionary(string source)
        {
            // A null source yields null, and a component that is not a ResourceDictionary also
            // yields null through the as cast.
            return source == null ? null : Application.LoadComponent(new Uri(source, UriKind.RelativeOrAbsolute)) as ResourceDictionary;
        }

        public static ResourceDictionary GetThemeResourceDictionary(string source, string path)
        {
            if (source != null)
            {
                if (path != null)
                {
                    // The assembly at path is loaded before the URI is built; only the file name
                    // of path goes into the URI.
                    Assembly.LoadFrom(path);
                }
                else
                {
                    // Without a path, the location of the assembly that called this method is
                    // used, so the resource must live in that assembly.
                    path = new Uri(Assembly.GetCallingAssembly().EscapedCodeBase).LocalPath;
                }

                // Example: source "Themes/Dark.xaml" with path "Skins.dll" gives
                // "/Skins;component/Themes/Dark.xaml".
                source = string.Format(@"/{0};component/{1}", Path.GetFileNameWithoutExtension(path), source);

                return Application.LoadComponent(new Uri(source, UriKind.RelativeOrAbsolute)) as ResourceDictionary;
            }
            else
                return null;
        }

        /// <summary>
        /// Registers control under type, creating the list on first use. The same control can be
        /// added more than once. path defaults to the calling assembly's location, as in
        /// GetThemeResourceDictionary.
        /// </summary>
        public static void AddResource(ThemeType type, ContentControl control, string source, string path = null)
        {
            List<ControlResource> crL;
            if (!_controlResources.TryGetValue(type, out crL))
            {
                crL = new List<ControlResource>();
                _controlResources.Add(type, crL);
            }

            if (path == null)
            {
                path = new Uri(Assembly.GetCallingAssembly().EscapedCodeBase).LocalPath;
            }

            crL.Add(new ControlResource { Control = control, Source = source, Path = path });
        }

        public static bool RemoveResource(ThemeType type, ContentControl control)
        {
            bool ret = false;
            List<ControlResource> list;
            if (_controlResources.TryGetValue(type, out list))
            {
                // Matches are copied with ToList before removal so the list is not modified while
                // Where enumerates it; ret becomes true if at least one entry was removed.
                list.Where(cr => cr.Control == control).ToList().ForEach(cr => ret |= list.Remove(cr));
            }

            return ret;
        }
        #endregion
        #region Nested Types
        protected struct ControlResource
        {
            private WeakReference _control;
            /// <summary>
            /// Setting any value, including null, creates a new WeakReference; the getter returns
            /// null once the control has been collected.
            /// </summary>
            public ContentControl Control { get { return _control == null ? null : _control.Target as ContentControl; } set { _control = new WeakReference(value); } }
            public string Source;
            public string Path;
        }
        #endregion
        #region Nested Fields
        protected static Dictionary<ThemeType, List<ControlResource>> _controlResources = new Dictionary<ThemeType, List<ControlResource>>();
        #endregion
    }
}
