using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Controls.Helpers
{
    /// <summary>
    /// Represents an exclusivity group of Edit control instances and its Value.
    /// e.g. Edit controls should support EditValue property.
    /// </summary>
    /// <typeparam name="TControl">Type of supported Edit control.</typeparam>
    /// <typeparam name="TValue">Value type of the group.</typeparam>
    public class EditGroup<TControl, TValue> : CommandViewModel, IEnumerable<TControl>
        where TControl : BaseEdit
    {
        /// <summary>
        /// Value written to controls that are not selected.
        /// </summary>
        private readonly object _default;
        /// <summary>
        /// Value a control holds when it is the selected one.
        /// </summary>
        private readonly object _trigger;
        private readonly IList<TControl> _controls = new List<TControl>();
        private readonly IDictionary<TControl, TValue> _values = new Dictionary<TControl, TValue>();
        private TValue _value;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="trigger">Value, that determines selected Edit control.</param>
        /// <param name="default">Default value, that is reserved for unchecked Edit control instances.</param>
        public EditGroup(object trigger, object @default)
        {
            _trigger = trigger;
            _default = @default;
        }

        /// <summary>
        /// Gets or sets the value of the group.
        /// Object raises PropertyChanged event.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public TValue Value
        {
            get { return _value; }
            set
            {
                // Returning early on an equal value avoids retriggering a control and raising a
                // change notification.
                if (Equals(_value, value))
                {
                    return;
                }
                _value = value;
                // SingleOrDefault throws when two controls share this value, so group values must
                // be unique.
                var pair = _values.SingleOrDefault(x => Equals(x.Value, value));
                TControl control = pair.Key;
                if (control != null)
                {
                    OnTrigger(control);
                }
                else
                {
                    // A value no control represents clears every control to null rather than to
                    // the default, leaving none selected.
                    foreach (var edit in _controls)
                    {
                        edit.EditValue = null;
                    }
                }
                // Assigning through the setter and selecting a control both notify; the
                // EditValueChanged path notifies itself.
                this.NotifyProperties(false);
            }
        }

        /// <summary>
        /// Called, when a Edit control should become selected.
        /// </summary>
        /// <param name="control"></param>
        protected virtual void OnTrigger(TControl control)
        {
            control.EditValue = _trigger;
        }
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        /// <exception cref="T:System.InvalidOperationException">
        /// Failed to advance the enumerator because the collection was modified.</exception>
        public IEnumerator<TControl> GetEnumerator()
        {
            return _controls.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        private void edit_EditValueChanged(object sender, EventArgs e)
        {
            var control = (TControl) sender;
            // Only the control that became selected acts; other value changes, including those
            // made here, pass through.
            if (Equals(control.EditValue, _trigger))
            {
                // Disable all other controls
                foreach (var edit in from c in _controls  where c != control select c )
                {
                    // Setting the others to the default goes through the changing check, which
                    // lets it through because this control already holds the trigger.
                    edit.EditValue = _default;
                }
                // Reads the backing field directly so the setter does not trigger the control
                // again.
                _value = _values[control];
                this.NotifyProperties(false);
            }
        }

        private void edit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            var edit = (TControl)sender;
            // Unchecking is cancelled when no other control is selected, so a selected control
            // cannot be cleared by the user and one stays chosen.
            if (Equals(e.NewValue, _default))
            {
                if (!_controls.Any(c =>  c != edit && Equals(c.EditValue, _trigger)))
                {
                    // Disable revert for the only selected editor.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Adds Edit control to the group.
        /// </summary>
        /// <param name="control">Edit control to be added to the group.</param>
        /// <param name="value">Value represented by the Edit control.</param>
        public void Add(TControl control, TValue value = default (TValue))
        {
            // Adding a control twice makes the dictionary throw after the handlers are attached,
            // leaving the control in the list.
            _controls.Add(control);
            control.EditValueChanging += edit_EditValueChanging;
            control.EditValueChanged += edit_EditValueChanged;
            // The value defaults to default(TValue); several controls left at that default make
            // the Value setter throw when it is assigned that value.
            _values.Add(control, value);
        }
        /// <summary>
        /// Removes Edit control from the group.
        /// </summary>
        /// <param name="control">Edit control to be removed from the group.</param>
        public void Remove(TControl control)
        {
            // Removing a control that is not in the group is ignored.
            if (_controls.Contains(control))
            {
                _controls.Remove(control);
                control.EditValueChanging -= edit_EditValueChanging;
                control.EditValueChanged -= edit_EditValueChanged;
                _values.Remove(control);
            }
        }
    }
}
