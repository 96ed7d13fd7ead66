using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Named values stored on the side for any object, such as a form. The values live as long
    /// as the object they are attached to and are not kept alive by this store.
    /// </summary>
    public static class AttachedProperty
    {
        private static readonly ConditionalWeakTable<object, Dictionary<string, object>> Values =
            new ConditionalWeakTable<object, Dictionary<string, object>>();

        /// <summary>
        /// Setting a key again replaces its value.
        /// </summary>
        public static void SetAttachedProperty(object owner, string key, object value)
        {
            var values = Values.GetOrCreateValue(owner);
            lock (values)
                values[key] = value;
        }

        /// <summary>
        /// Returns null when nothing was attached under the key.
        /// </summary>
        public static object GetAttachedProperty(object owner, string key)
        {
            Dictionary<string, object> values;
            if (!Values.TryGetValue(owner, out values))
                return null;
            object value;
            lock (values)
                return values.TryGetValue(key, out value) ? value : null;
        }
    }
}
