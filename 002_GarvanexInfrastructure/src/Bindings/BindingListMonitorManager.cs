using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// Enables each <see cref="BindingList{T}"/> to be suspended only once. 
	/// No matter how many times <see cref="BindingList{T}"/> is suspended.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public static class BindingListMonitorManager<T>
	{
		/// <summary>
		/// Monitors.
		/// </summary>
		private static readonly IList<BindingListMonitor<T>> Monitors = new List<BindingListMonitor<T>>();

		/// <summary>
		/// Suspends the list changed events.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="update">if set to <c>true</c> [update].</param>
		/// <returns></returns>
		public static System.IDisposable SuspendListChangedEvents(BindingList<T> target, bool update = true)
		{
			// The lock makes lookup and creation atomic, so concurrent calls for one list share
			// one monitor. Lists match by reference.
			lock (Monitors)
			{
				var monitor = Monitors.FirstOrDefault(x => x.BindingList == target);

				if (monitor == null)
				{
					// The update argument counts only when the monitor is created; later calls for
					// an already suspended list reuse it unchanged.
					monitor = new BindingListMonitor<T>(target, update);
					monitor.Released += monitor_Released;
					Monitors.Add(monitor);
				}

				return monitor.Use();
			}
		}

		static void monitor_Released(object sender, System.EventArgs e)
		{
			lock (Monitors)
			{
				var monitor = (BindingListMonitor<T>)sender;
				// Dropping the released monitor lets the next suspension of that list start a
				// fresh one.
				Monitors.Remove(monitor);
				monitor.Released -= monitor_Released;
			}
		}
	}
}
