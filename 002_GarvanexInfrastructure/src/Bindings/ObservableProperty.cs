using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	///     Represents observable property of value type
	/// </summary>
	public class ObservableProperty<T> : PropertyChangedNotifier
	{
		/// <summary>
		/// Changes to Value go through SetProperty of PropertyChangedNotifier, so notification
		/// follows that base class's rules.
		/// </summary>
		private T _value;

		/// <summary>
		///     Initializes a new instance of the <see cref="ObservableProperty{T}" /> class.
		/// </summary>
		[UsedImplicitly]
		public ObservableProperty()
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="ObservableProperty{T}" /> class.
		/// </summary>
		/// <param name="value">The value.</param>
		[UsedImplicitly]
		public ObservableProperty(T value)
		{
			// Sets the field directly, so construction raises no change notification.
			_value = value;
		}

		/// <summary>
		///     Gets or sets the value.
		/// </summary>
		/// <value>
		///     The value.
		/// </value>
		[UsedImplicitly]
		public T Value
		{
			get { return _value; }
			set { SetProperty(ref _value, value); }
		}
	}
}
