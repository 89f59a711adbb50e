/*
 * Checks that FilteredCatalog exposes only the inner catalog's parts that pass its predicate and
 * passes on the inner catalog's changes.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Xunit;

namespace WELNEVEL.Framework.Rawe.Core.Tests
{
    public class FilteredCatalogTests
    {
        [Export]
        public class Kept
        {
        }

        [Export]
        public class Dropped
        {
        }

        [Fact]
        public void ExposesOnlyMatchingPartsAndForwardsChanged()
        {
            AggregateCatalog inner = new AggregateCatalog(new TypeCatalog(typeof(Kept), typeof(Dropped)));
            // A TypeCatalog part's ToString is the type's full name, so only Kept matches.
            FilteredCatalog filtered = new FilteredCatalog(inner, part => part.ToString().Contains("Kept"));

            Assert.Equal(typeof(Kept).FullName, filtered.Parts.Single().ToString());

            int changed = 0;
            filtered.Changed += (sender, e) => changed++;
            inner.Catalogs.Add(new TypeCatalog(typeof(Kept)));

            // Adding a catalog raises Changed once, and Kept now appears twice, once per catalog.
            Assert.Equal(1, changed);
            Assert.Equal(2, filtered.Parts.Count());
        }
    }
}
