/*
 * Models a numeric property with bounds. The non-generic RangeProperty stores Min and Max as
 * IConvertible without change notification. The generic subclass exposes the bounds and the value
 * typed as T, converts incoming values to T, and rejects values outside the bounds. It reports
 * having options only when Max exceeds Min, and resetting options sets both bounds to default(T).
 */
using System;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.PropertiesView
{
   public class RangeProperty<T> : RangeProperty where T : IComparable<T>
   {
       #region Constructors

        public RangeProperty(object @default) 
            : base(@default)
        {}

        #endregion

        #region Public properties

        public new T Max
        {
            get
            {
                return (T)base.Max;
            }
            set
            {
                base.Max = (IConvertible)value;
            }
        }

        public new T Min
        {
            get
            {
                return (T)base.Min;
            }
            set
            {
                base.Min = (IConvertible)value;
            }
        }

        public T ValueT
        {
            get
            {
                return (T)Value;
            }
            set
            {
                Value = value;
            }
        }

        #endregion

        #region Protected members

        protected override bool ConvertValue(ref object value)
        {
            // Null or DBNull falls back to the default value instead of failing.
            if (value == null || value == DBNull.Value)
            {
                value = Default;
                return true;
            }

            var convertible = value as IConvertible;

            if (convertible == null)
            {
                return false;
            }

            // Example: with T float, Min 0 and Max 10, the string "12" converts to 12 and then
            // throws, while "7" is stored as 7.
            var typedValue = (T)convertible.ToType(typeof(T), null);

            if (Max.CompareTo(typedValue) < 0 || Min.CompareTo(typedValue) > 0)
            {
                throw new ArgumentOutOfRangeException("value");
            }

            value = typedValue;
            return true;
        }

        protected override bool GetHasOptions()
        {
            // Equal bounds, as after a reset, mean there is nothing to choose, which feeds the
            // editability rule in Property.
            return !Equals(Min, Max) && Max.CompareTo(Min) > 0;
        }

        protected override void OnResetOptions()
        {
            base.OnResetOptions();

            Min = default(T);
            // Both bounds become default(T), for example 0 for float, so GetHasOptions reports
            // false until new bounds are loaded.
            Max = default(T);
        }

        #endregion
    }

    public class RangeProperty : Property
    {
        #region Constructors

        public RangeProperty(object @default) 
            : base(@default)
        {}

        #endregion

        #region Public properties

        [NotifyPropertyChanged(false)]
        public IConvertible Max { get; set; }

        [NotifyPropertyChanged(false)]
        public IConvertible Min { get; set; }

        #endregion
    }
}
