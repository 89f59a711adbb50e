/*
 * Checks MefManager's lookups before composition: the strict lookup throws ApplicationException,
 * while the other two return null.
 */
using System;
using Xunit;

namespace WELNEVEL.Framework.Rawe.Core.Tests
{
    public class MefManagerTests
    {
        [Fact]
        public void LookupsBeforeComposeFollowTheirContracts()
        {
            MefManager manager = MefManager.Instance;

            Assert.Throws<ApplicationException>(() => manager.GetExportedValue<IPluginEventManager>());
            Assert.Null(manager.GetExportedValueOrDefault<IPluginEventManager>());
            Assert.Null(manager.GetExportedValues<IPluginEventManager>());
        }
    }
}
