/*
 * Extension helpers for WinForms and DevExpress controls: a depth-first search of a control tree,
 * an ancestor test, a StyleController copy and a text measurement on the screen's Graphics.
 * StyleControllers builds its derived controllers through Clone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Helpers
{
    public static class Utils
    {
        /// <summary>
        /// Also tests the control itself. Children come before their parent: for a form holding a
        /// panel that holds a button, a predicate matching all three gives button, panel, form.
        /// </summary>
        public static ICollection<Control> QueryControls(this Control control, Func<Control, bool> predicate)
        {
            var result = new List<Control>();
            QueryControlsInternalDeepOnTop(control, predicate, result);
            return result;
        }

        private static void QueryControlsInternalDeepOnTop(this Control control, Func<Control, bool> predicate, ICollection<Control> controls)
        {
            foreach (var child in control.Controls)
            {
                var childControl = (Control)child;
                QueryControlsInternalDeepOnTop(childControl, predicate, controls);
            }

            if (predicate(control))
                controls.Add(control);
        }

        /// <summary>
        /// Walks the Parent chain upward and returns true when parent is the control itself or any
        /// ancestor; both arguments must be non-null.
        /// </summary>
        public static bool IsChildControl(this Control control, Control parent)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            if (parent == null)
                throw new ArgumentNullException("parent");

            if (parent == control)
                return true;

            return control.Parent != null && IsChildControl(control.Parent, parent);
        }

        /// <summary>
        /// BeginInit and EndInit wrap the copies. Passing a container creates the clone through the
        /// container constructor, so the container holds it with its other components.
        /// </summary>
        public static StyleController Clone(this StyleController source, IContainer container = null)
        {
            var clone = container != null ? new StyleController(container) : new StyleController();
            clone.BeginInit();
            clone.Appearance.Assign(source.Appearance);
            clone.AppearanceDisabled.Assign(source.AppearanceDisabled);
            clone.AppearanceDropDown.Assign(source.AppearanceDropDown);
            clone.AppearanceDropDownHeader.Assign(source.AppearanceDropDownHeader);
            clone.AppearanceFocused.Assign(source.AppearanceFocused);
            clone.AppearanceReadOnly.Assign(source.AppearanceReadOnly);
            clone.LookAndFeel.Assign(source.LookAndFeel);
            clone.BorderStyle = source.BorderStyle;
            clone.ButtonsStyle = source.ButtonsStyle;
            clone.PopupBorderStyle = source.PopupBorderStyle;
            clone.EndInit();

            return clone;
        }

        /// <summary>
        /// Measures with the screen Graphics and wraps the text at width; the Graphics is disposed
        /// after each call.
        /// </summary>
        public static SizeF MeasureString(string text, Font font, int width)
        {
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
                return graphics.MeasureString(text, font, width);
        }
    }
}
