using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Garvanex.Controls.UserControls
{
	/// <summary>
	/// Observable collection whose whole content can be replaced with a single Reset notification
	/// instead of one notification per removed and added item.
	/// </summary>
	public class ResetableObservableCollection<T> : ObservableCollection<T>
	{
		/// <summary>
		/// Replaces the items with the given ones, enumerating them once, then raises Count, the
		/// indexer and one CollectionChanged Reset. Throws while a CollectionChanged handler of this
		/// collection is still running, as the other changing methods do.
		/// </summary>
		public void Reset(IEnumerable<T> items)
		{
			CheckReentrancy();

			Items.Clear();
			foreach (var item in items)
				Items.Add(item);

			OnPropertyChanged(new PropertyChangedEventArgs("Count"));
			OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
	}
}
