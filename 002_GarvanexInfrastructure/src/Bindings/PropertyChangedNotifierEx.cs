/*
 * Raises PropertyChanged for a chosen set of properties on demand, skipping those whose value has
 * not changed since the last check. Properties are chosen by NotifyPropertyChangedAttribute, found
 * once per runtime type in the constructor, or later through RegisterProperty. NotifyProperties
 * walks the list and asks UpdateRegisteredProperty, which reads each wrapped property and compares
 * it with the value stored on the previous call. Properties without a wrapper, the always-notify
 * ones, are reported every time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    public abstract class PropertyChangedNotifierEx : PropertyChangedNotifier
    {
        /// <summary>
        /// Per-thread cache of the attributed properties of each runtime type. Being thread-static,
        /// it starts null on each new thread, so the constructor creates it on demand.
        /// </summary>
        [ThreadStatic]
        private static IDictionary<Type, IList<Tuple<IPropertyWrapper, bool>>> _propertyWrapperCache;

        private readonly IList<string> _properties = new List<string>();

        private readonly IDictionary<string, object> _propertyValues = new Dictionary<string, object>();
        private readonly IDictionary<string, IPropertyWrapper> _propertyWrappers = new Dictionary<string, IPropertyWrapper>();

        protected PropertyChangedNotifierEx()
        {
            if (_propertyWrapperCache == null)
            {
                _propertyWrapperCache = new Dictionary<Type, IList<Tuple<IPropertyWrapper, bool>>>();
            }

            var type = GetType();

            IList<Tuple<IPropertyWrapper, bool>> existing;
            // A type with no attributed properties is cached with a null entry, so the reflection
            // scan runs once per type and thread, and later constructions return early.
            if (!_propertyWrapperCache.TryGetValue(type, out existing))
            {
                var wrappers = new List<Tuple<IPropertyWrapper, bool>>();

                foreach (var property in GetType().GetProperties())
                {
                    var attribute = (NotifyPropertyChangedAttribute)property.GetCustomAttributes(typeof(NotifyPropertyChangedAttribute), false).FirstOrDefault();

                    if (attribute != null)
                    {
                        var wrapper = PropertyWrapperFactory.CreatePropertyWrapper(property);
                        wrappers.Add(new Tuple<IPropertyWrapper, bool>(wrapper, attribute.AlwaysNotify));
                    }
                }

                if (wrappers.Any())
                {
                    existing = wrappers;
                }

                _propertyWrapperCache.Add(type, existing);
            }

            if (existing == null)
            {
                return;
            }

            foreach (var wrapper in existing)
            {
                var propertyWrapper = wrapper.Item1;

                if (!_properties.Contains(propertyWrapper.Name))
                {
                    _properties.Add(propertyWrapper.Name);
                }

                // Always-notify properties get no wrapper, and UpdateRegisteredProperty treats a
                // missing wrapper as changed.
                if (!wrapper.Item2 && !_propertyWrappers.ContainsKey(propertyWrapper.Name))
                {
                    _propertyWrappers.Add(propertyWrapper.Name, propertyWrapper);
                }
            }
        }

        protected virtual void NotifyProperties(bool force = false)
        {
            foreach (var property in _properties)
            {
                if (force || UpdateRegisteredProperty(property))
                {
                    OnPropertyChanged(property);
                }
            }
        }

        /// <summary>
        /// Accepts only a direct member access such as x =&gt; x.Name; a body like x =&gt; x.Count
        /// + 1 throws ArgumentException. Registering a name a second time adds nothing.
        /// </summary>
        protected void RegisterProperty<TObject, TProperty>(Expression<Func<TObject, TProperty>> selectorExpression, bool notifyAlways = false) where TObject : class
        {
            var expression = selectorExpression.Body as MemberExpression;

            if (expression == null)
            {
                throw new ArgumentException("The body must be a member expression");
            }

            var propertyName = expression.Member.Name;

            if (!_properties.Contains(propertyName))
            {
                _properties.Add(propertyName);
            }

            if (!notifyAlways && !_propertyWrappers.ContainsKey(propertyName))
            {
                _propertyWrappers.Add(propertyName, PropertyWrapperFactory.CreatePropertyWrapper(selectorExpression));
            }
        }

        private bool UpdateRegisteredProperty(string propertyName)
        {
            IPropertyWrapper wrapper;

            if (!_propertyWrappers.TryGetValue(propertyName, out wrapper))
            {
                return true;
            }

            var value = wrapper.Get(this);

            // The first read only records the value and reports a change; later reads report only
            // when object.Equals says the value differs. Example: reading 5, then 5, then 6
            // reports on the first and third calls.
            if (!_propertyValues.ContainsKey(propertyName))
            {
                _propertyValues.Add(propertyName, value);
            }
            else
            {
                if (Equals(_propertyValues[propertyName], value))
                {
                    return false;
                }

                _propertyValues[propertyName] = value;
            }

            return true;
        }
    }
}
