/*
 * Base for plugin settings objects that MEF exports. Instance fetches the single exported T from
 * the MefManager container, and returns null with a warning when the container is missing or the
 * lookup throws. Update(object) copies public fields and writable properties from another instance
 * of the exact same runtime type while holding _updateLock. It then calls Update(), which marks
 * the object initialized and raises Updated. Handlers that subscribe to Updated after the first
 * Update are called immediately. PropertyChanged subscription is lock-free, while raising it takes
 * _updateLock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows.Controls;
using WELNEVEL.SystemEx;
using WELNEVEL.SystemEx.Extension.ObjectExtensions;
using System.Diagnostics.Contracts;
using NLog;


namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// Represents a Plug-ins properties
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [InheritedExport]
    public abstract class APluginProperties<T> : IPluginProperties, INotifyPropertyChanged, ICloneable
         where T : class, IPluginProperties
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Shared by the reflection copy in Update(object) and by OnPropertyChanged, so a
        /// notification raised on another thread waits until a copy in progress finishes.
        /// </summary>
        private volatile object _updateLock = new object();
        /// <summary>
        /// Becomes true on the first Update() and is never reset; it decides whether a new Updated
        /// subscriber is called back at once.
        /// </summary>
        private bool _isInitialized = false;

        private EventHandler _updatedEvent;
        /// <summary>
        /// Occurs when properties is saved
        /// </summary>
        public event EventHandler Updated
        {
            add
            {
                _updatedEvent += value;

                // Once the properties have been updated at least once, the new handler is invoked
                // right away with null args, so a late subscriber sees the current state without
                // waiting for the next Update.
                if (_isInitialized)
                {
                    lock (_updatedEvent)
                    {
                        value(this, null);
                    }
                }
            }
            remove
            {
                _updatedEvent -= value;
            }
        }

        /// <summary>
        /// Returns singleton instance of this T type
        /// </summary>
        public static T Instance
        {
            [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
            get
            {
                try
                {
                    MefManager mefManager = Singleton<MefManager>.Instance;
                    if (mefManager.Container == null)
                    {
                        logger.Warn("The MEF container has not been intialize yet.");
                        // Returning null instead of throwing lets callers ask for settings before
                        // MefManager.Compose has created the container, so every caller must
                        // null-check the result.
                        return null;
                    }
                    else
                    {
                        // GetExportedValue throws when no export or several exports match T, and
                        // the catch below turns that into a logged null.
                        return mefManager.Container.GetExportedValue<T>();
                    }
                }
                catch (Exception e)
                {
                    // Frame 1 is whoever read Instance, so the warning names the calling method
                    // rather than this getter.
                    StackFrame sf = new StackFrame(1); //Previous method which called this method
                    MethodBase method = sf.GetMethod(); //received the MethodBase of the method which called this method
                    logger.Warn(method.DeclaringType.FullName + "." + method.Name + " : " + e.Message);
                    logger.WarnException(e.Message, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Update configuration of the settings
        /// </summary>
        public virtual void Update()
        {
            _isInitialized = true;
            OnUpdated();
        }

        /// <summary>
        /// Rejects a null obj and any obj whose runtime type differs from this one's, including
        /// subclasses and base types. Fields are copied with plain SetValue. Properties are copied
        /// one at a time, and a failing setter is logged and skipped so the rest are still applied.
        /// Update() then marks the object initialized and raises Updated.
        /// </summary>
        public virtual void Update(object obj)
        {
            obj.ThrowIfNull(() => obj);
            Type runtimeType = obj.GetType();
            if (!GetType().Equals(runtimeType))
                throw new InvalidCastException("Target and source objects are not the same type.");

            lock (_updateLock)
            {
                foreach (FieldInfo fieldInfo in GetType().GetFields())
                {
                    // Const fields cannot be assigned through reflection, so literals are skipped.
                    if (!fieldInfo.IsLiteral)
                    {
                        fieldInfo.SetValue(this, runtimeType.GetField(fieldInfo.Name).GetValue(obj));
                    }
                }

                foreach (PropertyInfo propInfo in GetType().GetProperties())
                {
                    // Writability is tested on the source property, which belongs to the same
                    // type, so get-only properties are left untouched.
                    if (runtimeType.GetProperty(propInfo.Name).CanWrite)
                    {
                        try
                        {
                            propInfo.SetValue(this, runtimeType.GetProperty(propInfo.Name).GetValue(obj, null), null);
                        }
                        catch (Exception e)
                        {
                            // The nested try guards the log call itself, because building the
                            // message reads the source value again and that getter can throw a
                            // second time.
                            try
                            {
                                logger.ErrorException(string.Format(
                                        "New property value was not apply:\n\tMessage={0};\n\tObject={1};\n\tProperty={2};\n\tValue={3}",
                                        e.Message, GetType().AssemblyQualifiedName, propInfo.Name, runtimeType.GetProperty(propInfo.Name).GetValue(obj, null)), e);
                            }
                            catch (Exception ex)
                            {
                                logger.ErrorException(ex.Message, ex);
                            }
                        }
                    }
                }
            }

            // Called after the lock is released, so Updated handlers run outside _updateLock.
            Update();
        }

        #region INotifyPropertyChanged interface
        private PropertyChangedEventHandler _propertyChangedEvent;
        /// <summary>
        /// Occurs when property was changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler original;
                PropertyChangedEventHandler currentValue = this._propertyChangedEvent;
                // Combines with a snapshot and publishes only if no other thread changed the field
                // in between, retrying otherwise, so concurrent subscriptions are not lost.
                do { original = currentValue; PropertyChangedEventHandler next = (PropertyChangedEventHandler)Delegate.Combine(original, value); currentValue = System.Threading.Interlocked.CompareExchange(ref this._propertyChangedEvent, next, original); } while (currentValue != original);
            }

            remove
            {
                PropertyChangedEventHandler original;
                PropertyChangedEventHandler currentValue = this._propertyChangedEvent;
                do { original = currentValue; PropertyChangedEventHandler next = (PropertyChangedEventHandler)Delegate.Remove(original, value); currentValue = System.Threading.Interlocked.CompareExchange(ref this._propertyChangedEvent, next, original); } while (currentValue != original);
            }
        }

        /// <summary>
        /// Lets a subclass name the property with a lambda such as () =&gt; Name instead of a
        /// string literal; the name is resolved by Property.GetPropertyName.
        /// </summary>
        protected void OnPropertyChanged(System.Linq.Expressions.Expression<Func<object>> expression)
        {
            OnPropertyChanged(Property.GetPropertyName(expression));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            lock (_updateLock)
            {
                if (_propertyChangedEvent != null) _propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public object Clone()
        {
            // Deep copy produced by the XmlDeepClone extension and returned as object to satisfy
            // ICloneable.
            return this.XmlDeepClone<object>();
        }

        protected void OnUpdated()
        {
            // Copying the delegate to a local first means a concurrent unsubscribe cannot empty
            // the field between the null check and the call.
            EventHandler evHand = _updatedEvent;
            if (evHand != null)
            {
                evHand(this, null);
            }
        }

        #region IPluginProperties interface
        /// <summary>
        /// Subclasses supply the plugin's info and the WPF UserControl shown for these properties.
        /// </summary>
        public abstract IPluginInfo GetPluginInfo();
        public abstract UserControl GetControl();
        #endregion
    }
}
