using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// Extension helpers for WinForms controls, binding lists, synchronization contexts and loose
	/// number parsing.
	/// </summary>
	public static class Helpers
	{
		/// <summary>
		/// Adds the range.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="bindingList">The binding list.</param>
		/// <param name="items">The items.</param>
		public static void AddRange<T>(this BindingList<T> bindingList, IEnumerable<T> items)
		{
			// Each Add raises its own ListChanged event; use Reset when the whole batch should run
			// inside one suspension.
			foreach (var item in items)
			{
				bindingList.Add(item);
			}
		}


		/// <summary>
		/// Hierarchies the specified control.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <returns></returns>
		public static IEnumerable<Control> EnumerateControls(this Control control)
		{
			// Depth-first pre-order: each child comes before its descendants, and the starting
			// control itself is never yielded. Enumeration is lazy, so the tree is read while it
			// is iterated.
			foreach (Control child in control.Controls)
			{
				yield return child;
				foreach (var grandChild in EnumerateControls(child))
				{
					yield return grandChild;
				}
			}
		}


		/// <summary>
		/// Находит активный контрол, учитывая несколько уровней контейнеров.
		/// </summary>
		/// <param name="container">The container.</param>
		/// <returns></returns>
		public static Control FindActiveControl(this IContainerControl container)
		{
			// Follows ActiveControl down through nested containers and returns the innermost one;
			// null when the starting container has no active control.
			var result = container.ActiveControl;
			while (container.ActiveControl != null)
			{
				result = container.ActiveControl;
				container = result as IContainerControl;
				if (container == null)
					break;
			}
			return result;
		}

		/// <summary>
		/// Активирует контрол, сначала активируя всех его предков.
		/// </summary>
		/// <param name="control">The control.</param>
		public static void ActivateControl(this Control control)
		{
			// Ancestors are selected first, outermost first, so the chain of containers is
			// activated before the control itself.
			if (control.Parent != null)
				ActivateControl(control.Parent);
			// A failure in Select is swallowed; callers get no signal that the control was not
			// selected.
			try
			{
				control.Select();
			}
			catch
			{

			}
		}


		/// <summary>
		/// Finds the control at location.
		/// </summary>
		/// <param name="form">The form.</param>
		/// <returns></returns>
		public static Control FindControlAtCursor(this Form form)
		{
			// Cursor.Position and the Bounds of a top-level form are both in screen coordinates;
			// the point is converted to client coordinates only for the child search.
			var pos = Cursor.Position;
			if (!form.Bounds.Contains(pos))
				return null;
			return FindControlAtPoint(form, form.PointToClient(pos));
		}

		/// <summary>
		/// Finds the control at point.
		/// </summary>
		/// <param name="container">The container.</param>
		/// <param name="pos">The pos.</param>
		/// <returns></returns>
		public static Control FindControlAtPoint(this Control container, Point pos)
		{
			// Controls are in z-order with index 0 on top, so the first visible hit is the topmost
			// control.
			foreach (Control child in container.Controls)
			{
				// скипаем невидимые, потому что мы работаем в классах контролов и эта проверка нужна явно
				if (!child.Visible) continue;

				// Bounds are in the parent's client coordinates; subtracting Left and Top moves
				// the point into the child, e.g. (50, 40) over a child at (10, 15) becomes (40,
				// 25). The deepest hit wins, otherwise the child itself.
				if (child.Bounds.Contains(pos))
					return FindControlAtPoint(child, new Point(pos.X - child.Left, pos.Y - child.Top)) ?? child;
			}
			return null;
		}



		/// <summary>
		/// Checks a control's children before the control, so the innermost match is returned; null
		/// when nothing matches.
		/// </summary>
		public static Control FindControlBoundToProperty(this Control.ControlCollection controls, object dataSource, string propertyName)
		{
			foreach (Control control in controls)
			{
				Control result;
				result = FindControlBoundToProperty(control.Controls, dataSource, propertyName);
				if (result != null)
					return result;
				// A match needs the binding manager's current item to be the same reference as
				// dataSource and an exact, case-sensitive field name; bindings without a manager
				// are skipped.
				if (control.DataBindings.Cast<Binding>().Any(b => b.BindingManagerBase != null && b.BindingManagerBase.Current == dataSource && b.BindingMemberInfo.BindingField == propertyName))
					return control;
			}
			return null;
		}


		/// <summary>
		/// Finds the parent.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="control">The control.</param>
		/// <returns></returns>
		public static T FindParent<T>(this Control control)
			where T : class
		{
			// Starts from the parent, so the control itself is never returned; null once the top
			// of the chain is passed without a match.
			while (control.Parent != null)
			{
				var parentAsT = control.Parent as T;
				if (parentAsT != null)
				{
					return parentAsT;
				}

				control = control.Parent;
			}

			return null;
		}

		/// <summary>
		/// Finds the parent.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <param name="predicate">The predicate.</param>
		/// <returns></returns>
		public static Control FindParent(this Control control, Func<Control, bool> predicate)
		{
			// Same walk as FindParent<T>, testing each ancestor with the predicate instead of by
			// type.
			while (control.Parent != null)
			{
				var parentAsT = control.Parent;
				if (parentAsT != null && predicate(parentAsT))
				{
					return parentAsT;
				}

				control = control.Parent;
			}

			return null;
		}

		/// <summary>
		/// Posts the specified action.
		/// </summary>
		/// <param name="synchronizationContext">The synchronization context.</param>
		/// <param name="action">The action.</param>
		public static void Post(this SynchronizationContext synchronizationContext, Action action)
		{
			try
			{
				// Post returns before the action runs.
				synchronizationContext.Post(x => action(), null);
			}
			catch (InvalidAsynchronousStateException)
			{
				// тихо подавляем это исключение, так как не существует никакого безопасного способа узнать        
				// валидный ли это хэндл окна -- остается только ловить исключение
			}
		}

		/// <summary>
		/// Reset list with new items in the list changed event suspend
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="bindingList"></param>
		/// <param name="items"></param>
		public static void Reset<T>(this BindingList<T> bindingList, IEnumerable<T> items)
		{
			// Clear and every Add run inside one suspension, with the default update argument of
			// true.
			using (bindingList.SuspendListChangedEvents())
			{
				bindingList.Clear();
				foreach (var item in items)
				{
					bindingList.Add(item);
				}
			}
		}

		/// <summary>
		/// Suspends the binding list changed events
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="bindingList"></param>
		/// <param name="update"></param>
		/// <returns></returns>
		public static IDisposable SuspendListChangedEvents<T>(this BindingList<T> bindingList, bool update = true)
		{
			// A null list yields null; a using statement accepts a null resource, so using
			// (list.SuspendListChangedEvents()) still compiles and runs.
			if (bindingList == null) {
                return null;
            }
			// Suspensions are shared per list through BindingListMonitorManager, so nested calls
			// on one list use one monitor.
			return BindingListMonitorManager<T>.SuspendListChangedEvents(bindingList, update);
		}

		/// <summary>
		/// Executes method in the current synchronization context
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="method"></param>
		/// <returns></returns>
		public static Task<T> ToAsync<T>(this Func<T> method)
		{
			// Requires SynchronizationContext.Current on the calling thread. The method runs
			// later, when the context processes the post, and the task completes with its result
			// then.
			var tcs = new TaskCompletionSource<T>();
			SynchronizationContext.Current.Post(() =>
			{
				try
				{
					tcs.SetResult(method());
				}
				catch (Exception ex)
				{
					tcs.SetException(ex);
				}
			});
			return tcs.Task;
		}

		/// <summary>
		/// Parses another type to nullable double type
		/// </summary>
		/// <param name="x"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public static double? ParseDouble(object x, object defaultValue)
		{
			// Only an empty or whitespace string maps to null; other values go through ToString,
			// so a boxed int 5 parses as 5.0. Parsing uses the current culture.
			var s = x as string;
			if (s != null && string.IsNullOrWhiteSpace(s))
			{
				return null;
			}

			double result;
			if (x != null && double.TryParse(x.ToString(), out result))
			{
				return result;
			}

			try
			{
				// An unboxing cast: it succeeds only for null or a boxed double; any other type,
				// such as a boxed int 0, ends in the null below.
				return (double?)defaultValue;
			}
			catch (Exception)
			{
				return default(double?);
			}
		}

		/// <summary>
		/// Parses another type to nullable int type
		/// </summary>
		/// <param name="x"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public static int? ParseInt(object x, object defaultValue)
		{
			// Same rules as ParseDouble; "1.5" fails int.TryParse and falls through to the
			// default.
			var s = x as string;
			if (s != null && string.IsNullOrWhiteSpace(s))
			{
				return null;
			}

			int result;
			if (x != null && int.TryParse(x.ToString(), out result))
			{
				return result;
			}

			try
			{
				// Succeeds only for null or a boxed int; a boxed long or double ends in null.
				return (int?)defaultValue;
			}
			catch (Exception)
			{
				return default(int?);
			}
		}

		/// <summary>
		/// Parses another type to nullable float type
		/// </summary>
		/// <param name="x"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public static float? ParseFloat(object x, object defaultValue)
		{
			var s = x as string;
			if (s != null && string.IsNullOrWhiteSpace(s))
			{
				return null;
			}

			float result;
			if (x != null && float.TryParse(x.ToString(), out result))
			{
				return result;
			}

			try
			{
				// Succeeds only for null or a boxed float; a boxed double such as 0.0 ends in
				// null.
				return (float?)defaultValue;
			}
			catch (Exception)
			{
				return default(float?);
			}
		}
	}
}
