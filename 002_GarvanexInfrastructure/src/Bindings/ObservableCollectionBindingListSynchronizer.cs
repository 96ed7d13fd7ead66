using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// Provides 2 way synchronization between collection and bliding list
	/// </summary>
	/// <typeparam name="T1"></typeparam>
	/// <typeparam name="T2"></typeparam>
	public class ObservableCollectionBindingListSynchronizer<T1, T2> : IDisposable
		where T2 : T1
	{
		/// <summary>
		/// Collection synchronization monitor
		/// </summary>
		private readonly SimpleMonitor _monitor = new SimpleMonitor();
		/// <summary>
		/// Observable collection
		/// </summary>
		private readonly ObservableCollection<T1> _collection;
		/// <summary>
		/// Binding list
		/// </summary>
		private readonly BindingList<T2> _list;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ObservableCollectionBindingListSynchronizer{T1, T2}"/> class.
		/// </summary>
		/// <param name="collection">The collection.</param>
		/// <param name="list">The list.</param>
		public ObservableCollectionBindingListSynchronizer(ObservableCollection<T1> collection, BindingList<T2> list)
		{
			// Items must be T2 in practice: values copied from the collection are cast to T2, and
			// any other T1 throws InvalidCastException.
			_collection = collection;
			_list = list;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets a value indicating whether this instance is running.
		/// </summary>
		public bool IsRunning { get; private set; }
		/// <summary>
		/// Gets a value indicating whether this instance is disposed.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is disposed; otherwise, <c>false</c>.
		/// </value>
		public bool IsDisposed { get; private set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Starts this instance.
		/// </summary>
		public void Start()
		{
			CheckDisposed();

			// A second Start is ignored, so handlers are never attached twice.
			if (IsRunning)
			{
				return;
			}

			// On start the collection is the master: the Reset pass below removes list items it
			// lacks and reorders the list to match it.
			IsRunning = true;

			// подписываемся на события списка
			_collection.CollectionChanged += collection_CollectionChanged;
			_list.ListChanged += list_ListChanged;

			// синхронизируем данные и себя
			collection_CollectionChanged(_collection, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Stops this instance.
		/// </summary>
		public void Stop()
		{
			CheckDisposed();

			if (!IsRunning)
			{
				return;
			}

			IsRunning = false;

			// отписываемся от событий списка
			_collection.CollectionChanged -= collection_CollectionChanged;
			_list.ListChanged -= list_ListChanged;
		}

		/// <summary>
		/// Handles the ListChanged event of the list control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
		private void list_ListChanged(object sender, ListChangedEventArgs e)
		{
			// Edits made under the monitor raise events on the other side; those handlers see
			// IsBusy and return, so a change is not echoed back.
			if (_monitor.IsBusy)
				return;
			using (_monitor.Use())
			{
				// Only Reset, ItemAdded and ItemDeleted are mirrored; item changes, moves and
				// descriptor changes fall to default.
				switch (e.ListChangedType)
				{
					default:
						break;

					case ListChangedType.Reset:

						// удаляем лишние элементы из коллекции
						foreach (var item in _collection.Where(item => !_list.Contains((T2)item)).ToList())
						{
							_collection.Remove(item);
						}

						// Each list item is then inserted or moved to its index, e.g. list [A, B]
						// and collection [B, C]: C is removed, A inserted at 0, B already at 1.
						for (int i = 0; i < _list.Count; i++)
						{
							var item = _list[i];
							int currentIndex = _collection.IndexOf(item);
							if (currentIndex < 0)
							{
								_collection.Insert(i, item);
							}
							else
							{
								if (currentIndex != i)
								{
									_collection.Move(currentIndex, i);
								}
							}
						}
						break;

					case ListChangedType.ItemAdded:
						_collection.Insert(e.NewIndex, _list[e.NewIndex]);
						break;

					// BindingList reports the removed position in NewIndex.
					case ListChangedType.ItemDeleted:
						// в плане безопасности это не совсем корректная операция, но операции очищения списков выполняются под другое событие
						_collection.RemoveAt(e.NewIndex);
						break;
				}
			}
		}

		/// <summary>
		/// Handles the CollectionChanged event of the collection control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
		private void collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (_monitor.IsBusy) return;
			using (_monitor.Use())
			{
				// Replace and Move actions have no case and are not mirrored.
				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add:
						// New items are inserted one after another from NewStartingIndex, keeping
						// their order.
						int newIndex = e.NewStartingIndex;
						foreach (T1 newItem in e.NewItems)
						{
							_list.Insert(newIndex++, (T2)newItem);
						}
						break;

					case NotifyCollectionChangedAction.Remove:
						// Each removal shifts later items down, so every old item is removed at
						// the same index, e.g. two items at 3 means RemoveAt(3) twice.
						int startingIndex = e.OldStartingIndex;
						foreach (T1 oldItem in e.OldItems)
						{
							_list.RemoveAt(startingIndex);
						}
						break;

					case NotifyCollectionChangedAction.Reset:
						// удаляем лишние элементы из списка
						foreach (var item in _list.Where(item => !_collection.Contains(item)).ToList())
						{
							_list.Remove(item);
						}
						for (int i = 0; i < _collection.Count; i++)
						{
							var item = _collection[i];
							int currentIndex = _list.IndexOf((T2)item);
							if (currentIndex < 0)
							{
								_list.Insert(i, (T2)item);
							}
							else
							{
								if (currentIndex != i)
								{
									// перемещения такого нету, а мувать с предельной аккуратностью
									_list.RemoveAt(currentIndex);
									_list.Insert(i, (T2)item);
								}
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// Checks for disposed state
		/// </summary>
		private void CheckDisposed()
		{
			// Start and Stop throw once disposed; Dispose itself may be called again.
			if (IsDisposed)
			{
				throw new InvalidOperationException("Object is disposed");
			}
		}

		/// <summary>
		/// Освобождает все используемые ресурсы, связанные с текущим объектом.
		/// </summary>
		public void Dispose()
		{
			if (IsDisposed)
			{
				return;
			}

			// Stop must run before IsDisposed is set, because Stop calls CheckDisposed and would
			// throw afterwards.
			Stop();
			IsDisposed = true;
		}

		#endregion
	}
}
