/*
 * Checks that ThemeChanged subscribers receive the theme passed to OnThemeChanged, and that
 * unsubscribing throws NotImplementedException.
 */
using System;
using Xunit;

namespace WELNEVEL.Framework.Rawe.Core.Tests
{
    public class ThemeTests
    {
        /// <summary>
        /// Subclassing gives access to the protected static OnThemeChanged.
        /// </summary>
        private class TestTheme : Theme
        {
            public static void Change(ThemeType theme)
            {
                OnThemeChanged(new ThemeChangedEventArgs(theme));
            }
        }

        [Fact]
        public void SubscriberGetsChangedThemeAndRemovalThrows()
        {
            ThemeType? received = null;
            EventHandler<ThemeChangedEventArgs> handler = (sender, e) => received = e.Theme;
            Theme.ThemeChanged += handler;

            TestTheme.Change(ThemeType.Aero);

            Assert.Equal(ThemeType.Aero, received);
            // Because removal throws, the handler stays subscribed to the static event.
            Assert.Throws<NotImplementedException>(() => Theme.ThemeChanged -= handler);
        }
    }
}
