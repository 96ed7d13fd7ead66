/*
 * Extension methods wire GarvanexLookupEdit and GarvanexTrackBarControl editors to property
 * objects through a ComponentBindings instance. Each binder first sets up the control. It then
 * binds EditValue two-way to the property's Value, and binds IsChanged, Visible, Enabled and
 * ReadOnly one way from the property. Anything attached directly to the control, such as a data
 * source or a tooltip handler, is undone by a cleanup action, which Register wraps in a disposable
 * ActionRegistration. Track bars work on a fixed integer scale and map it linearly to the
 * property's Min..Max range in both directions.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Components.Events;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;

namespace Garvanex.Views.PropertiesView
{
    internal static class PropertiesViewBindingHelpers
    {
        /// <summary>
        /// Fills the editor from the property's Lookup entries through ToLookupEntryList, falling
        /// back to the global default formatter when the property has none.
        /// </summary>
        public static void BindLookup<T>(this ComponentBindings controlBindings, GarvanexLookupEdit lookup, LookupProperty<T> property) where T : IConvertible
        {
            lookup.Properties.FormatForLookupEntry();
            lookup.Properties.DataSource = property.Lookup.ToLookupEntryList(property.Formatter ?? UiGlobals.FormaterCollection.Default);
            
            // On teardown the data source is set back to null, so the editor stops referring to
            // the entries.
            controlBindings.Register(() => lookup.Properties.DataSource = null);

            // OnPropertyChanged pushes every edit into Value as soon as it happens instead of
            // waiting for the control to validate; the remaining bindings only flow from property
            // to control.
            controlBindings.AddBinding(lookup, x => x.EditValue, property, x => x.Value, DataSourceUpdateMode.OnPropertyChanged);
            controlBindings.AddOneWayNotifyPropertyChangedBinding(lookup, x => x.IsChanged, property, x => x.IsChanged);
            controlBindings.AddOneWayBinding(lookup, x => x.Visible, property, x => x.IsVisible);
            controlBindings.AddOneWayBinding(lookup, x => x.Enabled, property, x => x.IsEditable);
            controlBindings.AddOneWayBinding(lookup, x => x.ReadOnly, property, x => x.IsReadnly);
        }


        public static void BindLookup(this ComponentBindings controlBindings, GarvanexLookupEdit lookup, LookupProperty property)
        {
            lookup.Properties.FormatForLookupEntry();
            // Unlike the generic overload, the editor is given the property's BindingList itself
            // rather than a converted list.
            lookup.Properties.DataSource = property.Lookup;

            controlBindings.Register(() => lookup.Properties.DataSource = null);

            controlBindings.AddBinding(lookup, x => x.EditValue, property, x => x.Value, DataSourceUpdateMode.OnPropertyChanged);
            controlBindings.AddOneWayNotifyPropertyChangedBinding(lookup, x => x.IsChanged, property, x => x.IsChanged);
            controlBindings.AddOneWayBinding(lookup, x => x.Visible, property, x => x.IsVisible);
            controlBindings.AddOneWayBinding(lookup, x => x.Enabled, property, x => x.IsEditable);
            controlBindings.AddOneWayBinding(lookup, x => x.ReadOnly, property, x => x.IsReadnly);
        }

  
        /// <summary>
        /// Maps the property's Min..Max onto a fixed 0..100 track. When digits is -1, the number of
        /// decimal places is derived from the range, and round makes tooltips, labels and
        /// written-back values use that many places. Min and Max are read once at bind time, so
        /// later changes to them do not move the mapping.
        /// </summary>
        public static void BindTrackBar<T>(this ComponentBindings controlBindings, GarvanexTrackBarControl trackBar, RangeProperty<T> property, bool round, int digits = -1) where T : IComparable<T>, IConvertible
        {
            // setup
            {
                trackBar.Properties.Minimum = 0;
                trackBar.Properties.Maximum = 100;
                // With 0..100 this gives LargeChange 10, SmallChange 1 and TickFrequency 10.
                trackBar.Properties.LargeChange = (trackBar.Properties.Maximum - trackBar.Properties.Minimum) / 10;
                trackBar.Properties.SmallChange = (trackBar.Properties.Maximum - trackBar.Properties.Minimum) / 100;
                trackBar.Properties.TickFrequency = (trackBar.Properties.Maximum - trackBar.Properties.Minimum) / 10;
                trackBar.Properties.ShowValueToolTip = true;
                trackBar.Properties.TickStyle = TickStyle.None;
            }

            double pMinValue = Convert.ToDouble(property.Min), pMaxValue = Convert.ToDouble(property.Max);
            if (digits == -1)
            {
                // Finds the smallest power of ten that lifts one hundredth of the range above 1.
                // For range 0..1 the step is 0.01, and 0.01×10^3 = 10 is the first to pass, so
                // digits is 3. For range 0..1000 the step is 10 and digits is 0. The loop stops at
                // 9 for tiny ranges.
                var step = (pMaxValue - pMinValue) / 100;
                int i = 0;
                for (; i < 9; i++) if (step * Math.Pow(10, i) > 1) break;
                digits = i;
            }
            
            // label format
            string format = digits > 0 ? $"0.{new string('0', digits)}" : null;

            // event for value tooltip format
            {
                TrackBarValueToolTipEventHandler handler = (sender, args) =>
                {
                    // Converts the track position back to the property's scale for display. With
                    // Min 10, Max 20 and position 57 this gives 57×10/100+10 = 15.7. When digits
                    // is 0 the format is null and ToString uses its general format.
                    double currentValue = ((TrackBarControl)sender).Value;
                    double value = (currentValue - trackBar.Properties.Minimum) * (pMaxValue - pMinValue) / (trackBar.Properties.Maximum - trackBar.Properties.Minimum) + pMinValue;
                    if (round) value = Math.Round(value, digits);
                    args.ShowArgs.ToolTip = value.ToString(format);
                };
                trackBar.BeforeShowValueToolTip += handler;
                // Unsubscribing on teardown stops the control from keeping this handler, which
                // captures the property and its range.
                controlBindings.Register(() => trackBar.BeforeShowValueToolTip -= handler);
            }

            // labels for min and max
            {
                // Clearing first keeps labels from an earlier binding of the same control from
                // piling up.
                trackBar.Properties.Labels.Clear();
                trackBar.Properties.Labels.Add(new DevExpress.XtraEditors.Repository.TrackBarLabel()
                {
                    Value = trackBar.Properties.Minimum,
                    Label = (round ? Math.Round(pMinValue, digits) : pMinValue).ToString(format),
                });
                trackBar.Properties.Labels.Add(new DevExpress.XtraEditors.Repository.TrackBarLabel()
                {
                    Value = trackBar.Properties.Maximum,
                    Label = (round ? Math.Round(pMaxValue, digits) : pMaxValue).ToString(format),
                });
                trackBar.Properties.ShowLabels = true;
            }

            // Value to position is (x − Min)×100/(Max − Min) + 0, truncated by the int cast, so
            // 15.79 in 10..20 becomes 57. Position back to value uses the inverse, 15.7, and is
            // rounded when round is set.
            controlBindings.AddBinding(trackBar, x => x.EditValue, property, x => x.Value, x => (int)((Convert.ToDouble(x) - pMinValue) * (trackBar.Properties.Maximum - trackBar.Properties.Minimum) / (pMaxValue - pMinValue)) + trackBar.Properties.Minimum, x =>
            {
                double value = ((int)x - trackBar.Properties.Minimum) * (pMaxValue - pMinValue) / (trackBar.Properties.Maximum - trackBar.Properties.Minimum) + pMinValue;
                if (round) value = Math.Round(value, digits);
                return value;
            }, DataSourceUpdateMode.OnPropertyChanged);
            controlBindings.AddOneWayNotifyPropertyChangedBinding(trackBar, x => x.IsChanged, property, x => x.IsChanged);
            controlBindings.AddOneWayBinding(trackBar, x => x.Visible, property, x => x.IsVisible);
            controlBindings.AddOneWayBinding(trackBar, x => x.Enabled, property, x => x.IsEditable);
            controlBindings.AddOneWayBinding(trackBar, x => x.ReadOnly, property, x => x.IsReadnly);
         }

        /// <summary>
        /// Uses a 0..10000 track for finer steps and reads property.Min and Max on every
        /// conversion, so the mapping follows range changes. valueConverter defaults to passing
        /// values through and shapes both the tooltip text and the value written back.
        /// </summary>
        public static void BindTrackBar(this ComponentBindings controlBindings, GarvanexTrackBarControl trackBar, RangeProperty property, IValueConverter valueConverter = null, IFormatter formatter = null)
        {
            // setup
            {
                trackBar.Properties.Minimum = 0;
                trackBar.Properties.Maximum = 10000;
                trackBar.Properties.LargeChange = (trackBar.Properties.Maximum - trackBar.Properties.Minimum) / 10;
                trackBar.Properties.SmallChange = 1;
                trackBar.Properties.TickFrequency = (trackBar.Properties.Maximum - trackBar.Properties.Minimum) / 10;
                trackBar.Properties.ShowValueToolTip = true;
                trackBar.Properties.TickStyle = TickStyle.None;
                if (valueConverter == null)
                {
                    valueConverter = DefaultValueConverter.Instance;
                }
            }

            // event for value tooltip format
            {
                TrackBarValueToolTipEventHandler handler = (sender, args) =>
                {
                    double currentValue = ((TrackBarControl) sender).Value;
                    // Same linear mapping as the binding below: position 2500 with Min 0 and Max 2
                    // gives 2500×2/10000 = 0.5 before conversion and formatting.
                    double value = (currentValue - trackBar.Properties.Minimum)*(Convert.ToDouble(property.Max) - Convert.ToDouble(property.Min))/(trackBar.Properties.Maximum - trackBar.Properties.Minimum) + Convert.ToDouble(property.Min);
                    args.ShowArgs.ToolTip = valueConverter.Convert(value).FormatWith(formatter);
                };
                trackBar.BeforeShowValueToolTip += handler;
                controlBindings.Register(() => trackBar.BeforeShowValueToolTip -= handler);
            }

            // Rebuilds the end labels from the current Min and Max; the two action bindings below
            // attach it to changes of either.
            Action update = () =>
            {
                // labels for min and max
                {
                    trackBar.Properties.Labels.Clear();
                    trackBar.Properties.Labels.Add(new DevExpress.XtraEditors.Repository.TrackBarLabel()
                    {
                        Value = trackBar.Properties.Minimum,
                        Label = valueConverter.Convert(Convert.ToDouble(property.Min)).FormatWith(formatter),
                    });
                    trackBar.Properties.Labels.Add(new DevExpress.XtraEditors.Repository.TrackBarLabel()
                    {
                        Value = trackBar.Properties.Maximum,
                        Label = valueConverter.Convert(Convert.ToDouble(property.Max)).FormatWith(formatter),
                    });
                    trackBar.Properties.ShowLabels = true;
                }
            };
            controlBindings.AddActionPropertyBinding(trackBar, property, x => x.Min, (control, convertible) => update());
            controlBindings.AddActionPropertyBinding(trackBar, property, x => x.Max, (control, convertible) => update());


            controlBindings.AddBinding(trackBar, x => x.EditValue, property, x => x.Value, x => (int)((Convert.ToDouble(x) - Convert.ToDouble(property.Min)) * (trackBar.Properties.Maximum - trackBar.Properties.Minimum) / (Convert.ToDouble(property.Max) - Convert.ToDouble(property.Min))) + trackBar.Properties.Minimum, x =>
            {
                // The binding writes the result of valueConverter, not the raw double, into Value.
                double value = ((int)x - trackBar.Properties.Minimum) * (Convert.ToDouble(property.Max) - Convert.ToDouble(property.Min)) / (trackBar.Properties.Maximum - trackBar.Properties.Minimum) + Convert.ToDouble(property.Min);
                return valueConverter.Convert(value);
            }, DataSourceUpdateMode.OnPropertyChanged);
            controlBindings.AddOneWayNotifyPropertyChangedBinding(trackBar, x => x.IsChanged, property, x => x.IsChanged);
            controlBindings.AddOneWayBinding(trackBar, x => x.Visible, property, x => x.IsVisible);
            controlBindings.AddOneWayBinding(trackBar, x => x.Enabled, property, x => x.IsEditable);
            controlBindings.AddOneWayBinding(trackBar, x => x.ReadOnly, property, x => x.IsReadnly);
        }

        /// <summary>
        /// Adapts a cleanup delegate to IDisposable so ComponentBindings can hold it like any other
        /// registration; each call to Dispose runs the action again.
        /// </summary>
        private class ActionRegistration : IDisposable
        {
            private readonly Action _action;

            public ActionRegistration(Action action)
            {
                _action = action;
            }

            public void Dispose()
            {
                _action();
            }
        }

        /// <summary>
        /// Lets callers register plain lambdas, as the binders above do for data sources and event
        /// handlers.
        /// </summary>
        public static void Register(this ComponentBindings controlBindings, Action action)
        {
            controlBindings.Register(new ActionRegistration(action));
        }

        /// <summary>
        /// Turns the double computed from a track position into the object written to the property
        /// and shown in tooltips and labels.
        /// </summary>
        public interface IValueConverter
        {
                 object Convert(object value);
        }

        public class DefaultValueConverter : IValueConverter
        {
            /// <summary>
            /// Shared instance that returns its input unchanged, used when BindTrackBar is given no
            /// converter.
            /// </summary>
            public static IValueConverter Instance = new DefaultValueConverter();

            public object Convert(object value)
            {
                return value;
            }
        }

        /// <summary>
        /// Wraps a caller-supplied function so a lambda can serve as a converter.
        /// </summary>
        public class DelegateValueConverter : IValueConverter
        {
            private readonly Func<object, object> _convert;

            public DelegateValueConverter(Func<object, object> convert)
            {
                _convert = convert;
            }

            public object Convert(object value)
            {
                return _convert(value);
            }
        }
    }
}
