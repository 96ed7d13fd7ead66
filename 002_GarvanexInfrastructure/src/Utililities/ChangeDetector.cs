/*
 * Tracks values read through registered accessor delegates and reports whether they differ from a
 * stored baseline. RegisterDelegate captures the first baseline at once and returns the wrapper
 * delegate that serves as the item's key. Initialize or ResetOriginalValue recapture baselines
 * later, and SetOriginalValue replaces one by name. Each read is wrapped in an EvaluatedValue, so
 * an accessor that throws is recorded instead of propagating. The target argument is forwarded to
 * the wrapper, which ignores it, so values come from whatever the registered closure captures.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    public class ChangeDetector
    {
        private class TrackableItem
        {
            public Func<object, object> Accessor;
            public EvaluatedValue Value;
            public IEqualityComparer Comparer;
            public string Category;
            public string Name;
            public Type ValueType;
        }

        /// <summary>
        /// Result of one accessor call: either a value or the exception it threw, with Value left
        /// null in the failure case.
        /// </summary>
        private class EvaluatedValue
        {
            public readonly object Value;
            public readonly Exception Exception;

            public EvaluatedValue(object value, Exception exception = null)
            {
                Value = value;
                Exception = exception;
            }
        }

        /// <summary>
        /// Keyed by the wrapper delegate returned from RegisterDelegate, so lookups by key need
        /// that delegate back.
        /// </summary>
        private readonly Dictionary<object, TrackableItem> _trackableItems = new Dictionary<object, TrackableItem>();
        /// <summary>
        /// Only items registered with a name appear here; a later registration with the same name
        /// replaces the earlier entry in this map while both stay in _trackableItems.
        /// </summary>
        private readonly Dictionary<string, TrackableItem> _trackableItemsByName = new Dictionary<string, TrackableItem>();

        public bool GetHasChanges(object target, string category = null)
        {
            // Stops at the first changed item; a null category checks every item, otherwise only
            // items whose category matches exactly.
            foreach (var x in _trackableItems.Values)
            {
                if (category != null && x.Category != category)
                    continue;

                var current = Calculate(x.Accessor, target);
                if (!ValuesEqual(x.Value, current, x.Comparer))
                    return true;
            }

            return false;
        }

        public bool GetHasChangesByKey(object target, object keyFunc)
        {
            // keyFunc must be the object returned by RegisterDelegate; anything else fails the
            // cast or the dictionary lookup with an exception.
            var x = _trackableItems[(Func<object, object>)keyFunc];

            var current = Calculate(x.Accessor, target);
            return !ValuesEqual(x.Value, current, x.Comparer);
        }

        public bool IsChanged(object target, string name)
        {
            TrackableItem trackableItem;
            // An unknown name counts as unchanged rather than an error.
            if (!_trackableItemsByName.TryGetValue(name, out trackableItem))
            {
                return false;
            }

            var current = Calculate(trackableItem.Accessor, target);
            return !ValuesEqual(trackableItem.Value, current, trackableItem.Comparer);
        }

        public void Initialize(object target)
        {
            foreach (var item in _trackableItems.Values)
            {
                item.Value = Calculate(item.Accessor, target);
            }
        }

        public bool TryGetOriginalValue(object target, string name, out object value)
        {
            TrackableItem trackableItem;
            if (!_trackableItemsByName.TryGetValue(name, out trackableItem))
            {
                value = null;
                return false;
            }

            // Yields null both for a baseline that was null and for one whose accessor threw.
            value = trackableItem.Value?.Value;
            return true;
        }

        public void SetOriginalValue(object target, string name, object value)
        {
            TrackableItem trackableItem;
            if (_trackableItemsByName.TryGetValue(name, out trackableItem))
            {
                trackableItem.Value = new EvaluatedValue(value);
            }
        }

        public void ResetOriginalValue(object target, string name)
        {
            TrackableItem trackableItem;
            if (_trackableItemsByName.TryGetValue(name, out trackableItem))
            {
                trackableItem.Value = Calculate(trackableItem.Accessor, target);
            }
        }

        public object RegisterDelegate<TA>(Func<TA> accessor, IEqualityComparer comparer, string category = null, string name = null)
        {
            // Wraps the typed accessor so every item shares one signature; this wrapper is also
            // the dictionary key and the return value.
            Func<object, object> keyFunc = x => accessor();

            var item = new TrackableItem
            {
                Accessor = keyFunc,
                ValueType = typeof(TA),
                Category = category,
                Comparer = comparer ?? EqualityComparer<TA>.Default,
                Value = Calculate(keyFunc, null),
                Name = name
            };

            _trackableItems.Add(keyFunc, item);
            if (name != null)
            {
                _trackableItemsByName[name] = item;
            }

            return keyFunc;
        }

        private EvaluatedValue Calculate(Func<object, object> f, object x)
        {
            try
            {
                return new EvaluatedValue(f(x));
            }
            catch (Exception ex)
            {
                return new EvaluatedValue(null, ex);
            }
        }

        /// <summary>
        /// Both missing or both failed counts as equal, so an accessor that keeps throwing is not
        /// reported as a change; a value against a failure is a change; otherwise the item's
        /// comparer decides.
        /// </summary>
        private static bool ValuesEqual(EvaluatedValue x, EvaluatedValue y, IEqualityComparer valueComparer)
        {
            if (x == null && y == null)
                return true;

            if (x == null || y == null)
                return false;

            if (x.Exception != null && y.Exception != null)
                return true;

            if (x.Exception != null || y.Exception != null)
                return false;

            return valueComparer.Equals(x.Value, y.Value);
        }
    }
}
