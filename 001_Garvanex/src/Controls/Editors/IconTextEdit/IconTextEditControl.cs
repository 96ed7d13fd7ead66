/*
 * Text editor that shows clickable icons beside its text. It hit-tests the mouse against each
 * icon's IconRect from IconTextEditViewInfo and raises the matching events on the repository item.
 * The public icon events only forward subscriptions to Properties, so the repository item stores
 * the handlers. Each mouse override handles the icons before calling the base handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Editors.IconTextEdit
{
    [ToolboxItem(true)]
    public class IconTextEditControl : TextEdit
    {
        /// <summary>
        /// Registers the editor type once, before any instance is created.
        /// </summary>
        static IconTextEditControl()
        {
            RepositoryItemIconTextEdit.RegisterIconTextEdit();
        }

        public override string EditorTypeName
        {
            get { return "IconTextEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemIconTextEdit Properties
        {
            // Null if the underlying repository item is of another type.
            get { return base.Properties as RepositoryItemIconTextEdit; }
        }

        /// <summary>
        /// Raises IconClick on mouse down, not on release, for every icon containing the point.
        /// Overlapping icons each get their own event. For example, e.X of 110 over an icon whose
        /// Left is 104 reports x = 6.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            var viewInfo = (IconTextEditViewInfo)ViewInfo;

            for (var i = 0; i < Properties.IconItems.Count; i++)
            {
                if (viewInfo.GetIsIconPoint(i, e.Location))
                {
                    var x = e.X - viewInfo.IconItems[i].IconRect.Left;
                    var y = e.Y - viewInfo.IconItems[i].IconRect.Top;
                    var mouseEventArgs = new IconItemMouseEventArgs(i, e.Button, e.Clicks, x, y, e.Delta);
                    Properties.RaiseIconClick(mouseEventArgs);
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Compares each icon's hit state with its IsEntered flag. A newly hovered icon raises
        /// enter and then move, an icon still hovered raises only move, and an icon just left
        /// raises leave.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            var viewInfo = (IconTextEditViewInfo)ViewInfo;

            for (var i = 0; i < Properties.IconItems.Count; i++)
            {
                if (viewInfo.GetIsIconPoint(i, e.Location))
                {
                    if (!viewInfo.IconItems[i].IsEntered)
                    {
                        viewInfo.IconItems[i].IsEntered = true;
                        Properties.RaiseIconMouseEnter(new IconItemEventArgs(i));
                    }

                    var x = e.X - viewInfo.IconItems[i].IconRect.Left;
                    var y = e.Y - viewInfo.IconItems[i].IconRect.Top;
                    var mouseEventArgs = new IconItemMouseEventArgs(i, e.Button, e.Clicks, x, y, e.Delta);
                    Properties.RaiseIconMouseMove(mouseEventArgs);
                }
                else if (viewInfo.IconItems[i].IsEntered)
                {
                    viewInfo.IconItems[i].IsEntered = false;
                    Properties.RaiseIconMouseLeave(new IconItemEventArgs(i));
                }
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Leaving the control clears every hovered icon, since no further move will report that
        /// the pointer left it.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            var viewInfo = (IconTextEditViewInfo)ViewInfo;

            for (var i = 0; i < Properties.IconItems.Count; i++)
            {
                if (viewInfo.IconItems[i].IsEntered)
                {
                    viewInfo.IconItems[i].IsEntered = false;
                    Properties.RaiseIconMouseLeave(new IconItemEventArgs(i));
                }
            }

            base.OnMouseLeave(e);
        }

        public event IconItemClickEventHandler IconClick
        {
            add { Properties.IconClick += value; }
            remove { Properties.IconClick -= value; }
        }

        public event IconItemMouseMoveEventHandler IconMouseMove
        {
            add { Properties.IconMouseMove += value; }
            remove { Properties.IconMouseMove -= value; }
        }

        public event IconItemMouseEnterEventHandler IconMouseEnter
        {
            add { Properties.IconMouseEnter += value; }
            remove { Properties.IconMouseEnter -= value; }
        }

        public event IconItemMouseLeaveEventHandler IconMouseLeave
        {
            add { Properties.IconMouseLeave += value; }
            remove { Properties.IconMouseLeave -= value; }
        }
    }
}
