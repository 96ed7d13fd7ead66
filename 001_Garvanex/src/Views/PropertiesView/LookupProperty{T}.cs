using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Garvanex.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views.PropertiesView
{
    /// <summary>
    /// A lookup fed by a typed source list. A synchronization manager mirrors LookupSource into
    /// Lookup as formatted entries.
    /// </summary>
    public class LookupProperty<T> : LookupProperty
    {
        public LookupProperty(object @default)
            : base(@default)
        {
            LookupSource = new BindingList<T>();
            // The formatter is read each time an entry is created, so setting Formatter later only
            // affects entries added after that.
            var manager = new BindingListSynchronizationManager<T, ILookupEntry>(LookupSource, Lookup, x => new LookupEntry<T>(x, x.FormatWith(Formatter ?? UiGlobals.FormaterCollection.Default)));
            manager.Start();
        }

        public BindingList<T> LookupSource { get; private set; }

        /// <summary>
        /// Null and DBNull become the default. Values already of type T are kept. Other values must be
        /// IConvertible and be convertible to T, or else the value is rejected rather than an exception being thrown.
        /// </summary>
        protected override bool ConvertValue(ref object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                {
                    value = Default;
                    return true;
                }

                if (value is T) return true;

                var convertible = value as IConvertible;
                if (convertible == null) return false;

                value = convertible.ToType(typeof(T), null);

                return true;
            }
            catch
            {
                return false;
            }
        }

        protected override bool GetHasOptions()
        {
            // A single entry gives no real choice, so options count only from two entries upward.
            return Lookup.Count > 1;
        }

        protected override void OnResetOptions()
        {
            base.OnResetOptions();
            // Clearing the typed source also clears Lookup through the synchronization manager.
            LookupSource.Clear();
        }
    }
}
