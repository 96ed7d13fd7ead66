/*
 * Extension helpers for WinForms controls: one walks up the parent chain to decide whether any
 * ancestor is hosted in a designer. Two overloads clamp a Size to a control's MinimumSize and
 * MaximumSize; one returns the clamped copy and the other adjusts the caller's variable in place.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Ui
{
    public static class Extensions
    {
        public static bool IsDesignMode(this Control control)
        {
            // Climbs from the control through each Parent until null, so a child placed inside a
            // designed form reports design mode even when its own Site is null.
            while (control != null)
            {
                if (control.Site != null && control.Site.DesignMode)
                {
                    return true;
                }

                control = control.Parent;
            }

            return false;
        }

        public static Size ConstraintSize(this Control control, Size size)
        {
            if (size.Width < control.MinimumSize.Width)
            {
                size.Width = control.MinimumSize.Width;
            }

            if (size.Height < control.MinimumSize.Height)
            {
                size.Height = control.MinimumSize.Height;
            }

            // A MaximumSize dimension of zero means no upper limit, so the cap applies only when
            // it is positive; e.g. MinimumSize 100x0 and MaximumSize 0x50 turn 80x70 into 100x50.
            if (control.MaximumSize.Width > 0)
            {
                if (size.Width > control.MaximumSize.Width)
                {
                    size.Width = control.MaximumSize.Width;
                }
            }

            if (control.MaximumSize.Height > 0)
            {
                if (size.Height > control.MaximumSize.Height)
                {
                    size.Height = control.MaximumSize.Height;
                }
            }

            return size;
        }

        public static void ConstraintSize(this Control control, ref Size size)
        {
            if (size.Width < control.MinimumSize.Width)
            {
                size.Width = control.MinimumSize.Width;
            }

            if (size.Height < control.MinimumSize.Height)
            {
                size.Height = control.MinimumSize.Height;
            }

            if (control.MaximumSize.Width > 0)
            {
                if (size.Width > control.MaximumSize.Width)
                {
                    size.Width = control.MaximumSize.Width;
                }
            }

            if (control.MaximumSize.Height > 0)
            {
                if (size.Height > control.MaximumSize.Height)
                {
                    size.Height = control.MaximumSize.Height;
                }
            }
        }
    }
}
