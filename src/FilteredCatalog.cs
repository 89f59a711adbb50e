using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Linq.Expressions;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// Wraps another catalog and exposes only the parts that satisfy a filter expression,
    /// forwarding change notifications from the wrapped catalog when it supports them.
    /// </summary>
    public class FilteredCatalog : ComposablePartCatalog, INotifyComposablePartCatalogChanged
    {
        private readonly ComposablePartCatalog _inner;
        private readonly INotifyComposablePartCatalogChanged _innerNotifyChange;
        private readonly IQueryable<ComposablePartDefinition> _partsQuery;

        public FilteredCatalog(ComposablePartCatalog inner, Expression<Func<ComposablePartDefinition, bool>> expression)
        {
            _inner = inner;
            // Null when the inner catalog does not raise change notifications; the event accessors
            // then ignore subscriptions.
            _innerNotifyChange = inner as INotifyComposablePartCatalogChanged;
            // The query is built once over the inner catalog's Parts, so it is evaluated again on
            // each enumeration and reflects the inner catalog's current parts.
            _partsQuery = inner.Parts.Where(expression);
        }

        /// <summary>
        /// Return a filtered collection of parts based on the provided expression
        /// </summary>
        public override IQueryable<ComposablePartDefinition> Parts
        {
            get { return _partsQuery; }
        }

        /// <summary>
        /// Bubble up the Changed unless the inner catalog isn't INotifyComposablePartCatalogChanged family
        /// </summary>
        public event EventHandler<ComposablePartCatalogChangeEventArgs> Changed
        {
            // Handlers are attached directly to the inner catalog, so the sender they receive is
            // the inner catalog, not this wrapper.
            add { if (_innerNotifyChange != null) _innerNotifyChange.Changed += value; }
            remove { if (_innerNotifyChange != null) _innerNotifyChange.Changed -= value; }
        }

        /// <summary>
        /// Bubble up the Changing unless the inner catalog isn't INotifyComposablePartCatalogChanged family
        /// </summary>
        public event EventHandler<ComposablePartCatalogChangeEventArgs> Changing
        {
            add { if (_innerNotifyChange != null) _innerNotifyChange.Changing += value; }
            remove { if (_innerNotifyChange != null) _innerNotifyChange.Changing -= value; }
        }
    }
}
