using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// Base of objects that raise PropertyChanged when a property really changes.
	/// </summary>
	public abstract class PropertyChangedNotifier : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Stores <paramref name="value"/> in <paramref name="field"/> unless they are equal;
		/// returns whether the field changed. Raises nothing.
		/// </summary>
		public static bool SetField<T>(ref T field, T value)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;
			field = value;
			return true;
		}

		/// <summary>
		/// Stores the value and raises PropertyChanged for <paramref name="property"/> when it
		/// changed.
		/// </summary>
		[NotifyPropertyChangedInvocator]
		protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string property = null)
		{
			if (!SetField(ref field, value))
				return false;
			OnPropertyChanged(property);
			return true;
		}

		/// <summary>
		/// Same as the field overload, for a value kept elsewhere and reached through a getter and
		/// a setter.
		/// </summary>
		[NotifyPropertyChangedInvocator]
		protected bool SetProperty<T>(Func<T> getter, Action<T> setter, T value, [CallerMemberName] string property = null)
		{
			if (EqualityComparer<T>.Default.Equals(getter(), value))
				return false;
			setter(value);
			OnPropertyChanged(property);
			return true;
		}

		/// <summary>
		/// Raises PropertyChanged with an empty name: all properties may have changed.
		/// </summary>
		protected void RaisePropertyChanged()
		{
			OnPropertyChanged(string.Empty);
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
