/*
 * Checks that a PluginEvent cannot be created with a null name.
 */
using Xunit;

namespace WELNEVEL.Framework.Rawe.Core.Tests
{
    public class PluginEventTests
    {
        [Fact]
        public void NullNameThrows()
        {
            Assert.Throws<PluginEventException>(() => new PluginEvent(null));
        }
    }
}
