using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Infrastructure.Utililities.Controls
{
    public static class Extensions
    {
        /// <summary>
        /// Middle uses integer halves, so heights 21 and 10 put the control 5 pixels below
        /// other.Top.
        /// </summary>
        public static void AlignVertically(this Control control, Control other, VerticalAlignment alignment)
        {
	        switch (alignment)
	        {
		        case VerticalAlignment.Top:
				    control.Location = new Point(control.Left, other.Top);
                    break;

		        case VerticalAlignment.Middle:
                    int top = other.Top + other.Height / 2 - control.Height / 2;
                    control.Location = new Point(control.Left, top);
                    break;

		        case VerticalAlignment.Bottom:
                    control.Location = new Point(control.Left, other.Bottom - control.Height);
                    break;

		        default:
			        throw new ArgumentOutOfRangeException("alignment");
	        }
        }

        public static IEnumerable<T> AsEnumerable<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// The cast selects Control.BeginInvoke(Delegate) and stops this extension calling itself.
        /// </summary>
        public static void BeginInvoke(this Control control, Action method)
        {
            control.BeginInvoke((Delegate)method);
        }

        /// <summary>
        /// Centres in the parent's client area; Parent must be set, and a control larger than the
        /// parent gets a negative offset.
        /// </summary>
        public static void Center(this Control control)
        {
            var rect = control.Parent.ClientRectangle;
            control.Location = new Point(
                (rect.Width - control.Width) / 2,
                (rect.Height - control.Height) / 2);
        }

        public static void CenterHorizontally(this Control control)
        {
            var rect = control.Parent.ClientRectangle;
            control.Left = ((rect.Width - control.Width) / 2);
        }

        public static void CenterVertically(this Control control)
        {
            var rect = control.Parent.ClientRectangle;
            control.Top = ((rect.Height - control.Height) / 2);
        }

        public static string GetEnumDisplayName(this Enum value)
        {
            var displayAttributes = ObjectExtensions.GetEnumAttributes<DisplayAttribute>(value);
            var displayAttribute = displayAttributes != null ? displayAttributes.FirstOrDefault() : null;
            if (displayAttribute != null)
            {
                return displayAttribute.GetName();
            }

            return value.ToString();
        }

        /// <summary>
        /// Each returns a scope object to be disposed with "using" to end the paused or batched
        /// state.
        /// </summary>
        public static IDisposable Initializer(this ISupportInitialize target)
        {
            return new Initializer(target);
        }

        public static IDisposable NoLayout(this Control control, bool performLayout = true)
        {
            return new NoLayout(control, performLayout);
        }

        public static IDisposable NoRedraw(this Control control)
        {
            return new NoRedraw(control);
        }

        public enum VerticalAlignment
        {
            Top,
            Middle,
            Bottom,
        }

        /// <summary>Sends an action to the underlying Windows control's message queue to be serviced at a later time.</summary>
        /// <param name="control">An underlying Windows control. If this control does not require invoking, action is run blindly on the calling thread.</param>
        /// <param name="method">An action to be invoked on the GUI thread.</param>
        public static void SafeBeginInvoke(this Control control, Action method)
        {
            if (control.InvokeRequired)
            {
                control.BeginInvoke((Delegate)method);
            }
            else
            {
                method();
            }
        }

        /// <summary>Sends an action to the underlying Windows control's message queue to be serviced and then waits for the action to be invoked by a GUI worker thread.</summary>
        /// <param name="control">An underlying Windows control. If this control does not require invoking, action is run blindly on the calling thread.</param>
        /// <param name="method">An action to be invoked on the GUI thread.</param>
        public static void SafeInvoke(this Control control, Action method)
        {
            if (control.InvokeRequired)
            {
                control.Invoke((Delegate)method);
            }
            else
            {
                method();
            }
        }

        /// <summary>Sends a function to the underlying Windows control's message queue to be serviced and then waits for the function to be invoked by a GUI worker thread.</summary>
        /// <param name="control">An underlying Windows control. If this control does not require invoking, function is run blindly on the calling thread.</param>
        /// <param name="method">A function to be invoked on the GUI thread.</param>
        /// <typeparam name="T">Function result type.</typeparam>
        /// <returns>Function result.</returns>
        public static T SafeInvoke<T>(this Control control, Func<T> method)
        {
            // Invoke returns object, so the result is cast back to T.
            return !control.InvokeRequired ? method() : (T)control.Invoke((Delegate)method);
        }

        public static IDisposable Updater(this ISupportUpdate target, bool update)
        {
            return new Updater(target, update);
        }
    }
}
