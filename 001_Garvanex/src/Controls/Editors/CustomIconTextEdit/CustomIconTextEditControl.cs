using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Editors.CustomIconTextEdit
{
    /// <summary>
    /// Text editor with one clickable image beside the text.
    /// </summary>
    [ToolboxItem(true)]
    public class CustomIconTextEditControl : TextEdit
    {
        /// <summary>
        /// Registering in the static constructor makes the editor type known before any instance or
        /// repository item is created.
        /// </summary>
        static CustomIconTextEditControl()
        {
            RepositoryItemCustomIconTextEdit.RegisterCustomIconTextEdit();
        }

        public override string EditorTypeName
        {
            get { return "CustomIconTextEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCustomIconTextEdit Properties
        {
            get { return base.Properties as RepositoryItemCustomIconTextEdit; }
        }

        /// <summary>
        /// Forwards to Properties, so handlers live on the repository item and are shared with any
        /// editor using it.
        /// </summary>
        public event IconClickEventHandler IconClick
        {
            add { Properties.IconClick += value; }
            remove { Properties.IconClick -= value; }
        }

        /// <summary>
        /// A press on the image raises IconClick with X and Y relative to the image's top-left
        /// corner; base handling then runs regardless.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            var viewInfo = (CustomIconTextEditViewInfo)ViewInfo;

            if (viewInfo.GetIsIconPoint(e.Location))
            {
                var x = e.X - viewInfo.IconRect.Left;
                var y = e.Y - viewInfo.IconRect.Top;
                Properties.RaiseIconClick(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta));
            }

            base.OnMouseDown(e);
        }
    }
}
