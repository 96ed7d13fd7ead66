/*
 * Wraps one bindable value with its UI metadata and tracks whether it differs from a baseline.
 * Every assignment to Value first goes through the virtual ConvertValue, which may rewrite the
 * value or reject it, and only then reaches SetProperty2. Reset instead writes the baseline and
 * the current value directly and then calls UpdateState. IsChanged compares the current value with
 * InitialValue, HasValue compares it with Default, and ForceChanged can mark the property changed
 * regardless. The generic subclass converts incoming values to T, while ImageTextProperty and
 * UiProperty reuse the same behaviour.
 */
namespace Garvanex.Infrastructure.Bindings
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using Utililities;
    using Utililities.Extensions;
    using Validation;

    public class BaseProperty : ValidatableViewModel, IChangeable
    {
        /// <summary>
        /// Value that stands for "no value": null or DBNull assignments are replaced by it, and
        /// HasValue is false while the current value equals it.
        /// </summary>
        protected readonly object Default;
        /// <summary>
        /// Baseline for IsChanged; the constructor sets it to Default and every Reset call replaces
        /// it.
        /// </summary>
        protected object InitialValue;
        private String _caption;
        /// <summary>
        /// When true, IsChanged reports true even if the value matches the baseline; Reset or
        /// ForceChanged(false) clears it.
        /// </summary>
        private bool _forceChanged;
        private object _value;

        public BaseProperty(object @default)
        {
            Default = @default;
            InitialValue = Default;
            _value = Default;
            IsEditable = true;
            IsApplicable = true;
            IsVisible = true;
        }

        public String Name { get; set; }

        [NotifyPropertyChanged(false)]
        public String Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                // The caption is also stored in FieldNames under the key "Value", so a later
                // Caption change overwrites that entry.
                FieldNames[nameof(Value)] = value;
            }
        }

        [NotifyPropertyChanged(false)]
        public String Description { get; set; }

        [NotifyPropertyChanged(false)]
        public bool HasValue
        {
            get { return !Equals(_value, Default); }
        }

        [NotifyPropertyChanged(false)]
        public String Hint { get; set; }

        [NotifyPropertyChanged(false)]
        public bool IsApplicable { get; set; }

        [NotifyPropertyChanged(false)]
        public bool IsEditable { get; set; }

        [NotifyPropertyChanged(false)]
        public bool IsReadnly
        {
            get { return !IsEditable; }
        }

        [NotifyPropertyChanged(false)]
        public bool IsVisible { get; set; }

        [NotifyPropertyChanged(false)]
        public int MaxLength { get; set; }

        public object Value
        {
            get { return _value; }
            set
            {
                // A rejected conversion leaves the stored value untouched and raises no change
                // notification.
                if (!ConvertValue(ref value))
                    return;

                SetProperty2(ref _value, value);
            }
        }

        public void ResetChanges()
        {
            // Makes the current value the new baseline, so IsChanged turns false without changing
            // Value.
            Reset(Value);
        }

        public void RevertChanges()
        {
            // Puts the baseline back as the current value; e.g. baseline 5 and Value 7 end with
            // Value 5 and IsChanged false.
            Reset(InitialValue);
        }

        public event EventHandler DetectingChanges;

        /// <summary>
        ///     Property is changed
        /// </summary>
        [NotifyPropertyChanged(false)]
        public bool IsChanged
        {
            get { return _forceChanged || !Equals(InitialValue, _value); }
        }

        public void ForceChanged(bool force)
        {
            _forceChanged = force;
            UpdateState();
        }

        public void Reset(object value)
        {
            // Bypasses ConvertValue and SetProperty2, so Reset(null) stores null even when Default
            // is something else.
            _forceChanged = false;
            InitialValue = value;
            _value = value;

            UpdateState();
        }

        public void SetReadOnly(bool value)
        {
            IsEditable = !value;
        }

        protected virtual bool ConvertValue(ref object value)
        {
            if (value == null || value == DBNull.Value)
                value = Default;

            return true;
        }
    }

    public class BaseProperty<T> : BaseProperty where T : IConvertible
    {
        public BaseProperty(object @default)
            : base(@default)
        {
        }

        public T ValueT
        {
            // Compares by reference with Default and returns default(T) only when both are the
            // same object; otherwise the stored value is cast to T.
            get { return Value == Default ? default(T) : (T)Value; }
            set { Value = value; }
        }

        public T GetValue(T defaultValue = default(T))
        {
            if (Value != Default)
                return (T)Value;
            return defaultValue;
        }

        protected override bool ConvertValue(ref object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                {
                    value = Default;
                    return true;
                }

                var convertible = value as IConvertible;
                if (convertible == null)
                    return false;

                // Example: "42" assigned to a BaseProperty<int> becomes the int 42; a value that
                // ToType cannot convert throws, and the catch turns that into a rejection.
                value = convertible.ToType(typeof (T), null);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    public class ImageTextProperty : BaseProperty
    {
        public ImageTextProperty(object @default)
            : base(@default)
        {
        }

        [NotifyPropertyChanged(false)]
        public System.Drawing.Image Image { get; set; }

        [NotifyPropertyChanged(false)]
        public String Text { get; set; }
    }

    public class UiProperty : BaseProperty 
    {
        public UiProperty(object @default) : base(@default)
        {
        }
    }
}
