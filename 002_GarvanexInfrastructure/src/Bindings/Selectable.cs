using System.ComponentModel;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// Wraps some object and provides IsSelected behaviour
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class Selectable<T> : INotifyPropertyChanged
	{
        private readonly T _value;
        private bool _isSelected;

		/// <summary>
		/// Initializes a new instance of the <see cref="Selectable{T}"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
        public Selectable(T value)
		{
			// The wrapped value is fixed for the wrapper's lifetime; only IsSelected can change.
			_value = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Selectable{T}"/> is selected.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if selected; otherwise, <c>false</c>.
		/// </value>
		[UsedImplicitly]
        public bool IsSelected
        {
			get { return _isSelected; }
			set
			{
				// Assigning the current value again raises no PropertyChanged.
				if (value != _isSelected)
				{
					_isSelected = value;
					OnPropertyChanged("IsSelected");
				}
			}
        }

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		public T Value
		{
			get { return _value; }
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Copied to a local so a handler removed on another thread between the check and the
			// call cannot cause a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// Wraps some object and provides IsSelected behaviour
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class SelectableOfNotifyPropertyChanged<T> : Selectable<T> where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectableOfNotifyPropertyChanged{T}"/> class.
        /// </summary>
        /// <param name="value"></param>
        public SelectableOfNotifyPropertyChanged(T value) : base(value)
        {
            // Any change on the wrapped value is forwarded with an empty property name, which
            // binding consumers read as all properties changed.
            value.PropertyChanged += delegate { OnPropertyChanged(""); };
        }

        private void value_PropertyChanged(object o, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("");
        }
    }
}
