/*
 * Checks the SinglePlugin base in two ways: it is exported through ISinglePlugin, and its Dispose
 * and Id behave as expected. CountingPlugin records each Dispose(bool) call and the flag passed to
 * it.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Xunit;

namespace WELNEVEL.Framework.Rawe.Core.Tests
{
    public class SinglePluginTests
    {
        public class CountingPlugin : SinglePlugin
        {
            public int DisposeCalls;
            public bool Disposing;

            public override string Title
            {
                get { return "Counting"; }
            }

            public override void OnImportsSatisfied()
            {
            }

            public override void NotifyEvent(IPluginInfo sender, PluginEvent e)
            {
            }

            protected override void Dispose(bool disposing)
            {
                DisposeCalls++;
                Disposing = disposing;
            }
        }

        [Fact]
        public void CatalogExportsPluginAsISinglePlugin()
        {
            // CountingPlugin has no Export attribute of its own; the export comes from
            // InheritedExport on ISinglePlugin.
            TypeCatalog catalog = new TypeCatalog(typeof(CountingPlugin));

            Assert.Contains(catalog.Parts.Single().ExportDefinitions,
                export => export.ContractName == AttributedModelServices.GetContractName(typeof(ISinglePlugin)));
        }

        [Fact]
        public void DisposeRunsOnceAndIdIsFullTypeName()
        {
            CountingPlugin plugin = new CountingPlugin();

            plugin.Dispose();
            // The second Dispose does not reach Dispose(bool) again, and the first one passes
            // true.
            plugin.Dispose();

            Assert.Equal(1, plugin.DisposeCalls);
            Assert.True(plugin.Disposing);
            // The full name includes the nesting class, as in SinglePluginTests+CountingPlugin.
            Assert.Equal(typeof(CountingPlugin).FullName, plugin.Id);
        }
    }
}
