/*
 * Builds an editor that hosts a new instance of ControlType, filled to the editor's size, and
 * copies this item's settings into it. The editor and the hosted control pass value changes both
 * ways through their EditValueChanged events, and a flag stops a value written into the control
 * from coming back. Editability combines a flag set by SetEditable with the base setting, and the
 * hosted control is enabled only while the editor's properties are not read-only.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.CustomRepositoryItem
{
    /// <summary>
    /// Repository item whose editor hosts a user control of ControlType (a UserControl that
    /// implements IEditValue); the editor's value and the control's value follow each other.
    /// </summary>
    public class CustomRepositoryItem : RepositoryItem, ICustomRepositoryItem
    {
        /// <summary>
        /// Starts true, so the item is as editable as the base allows until SetEditable(false) is
        /// called.
        /// </summary>
        private bool _editable = true;

        public Type ControlType { get; set; }

        public bool IsInstantUpdate { get; set; }

        public override bool Editable
        {
            // Both must hold: after SetEditable(false) the item is not editable whatever the base
            // says, and SetEditable(true) gives back the base answer.
            get { return _editable && base.Editable; }
        }

        public void SetEditable(bool value)
        {
            _editable = value;
        }

        public override BaseEdit CreateEditor()
        {
            // ControlType must name a Control with a public parameterless constructor that also
            // implements IEditValue, or creation or a cast throws.
            var editor = new ControlHostEdit((Control)Activator.CreateInstance(ControlType));
            editor.Properties.Assign(this);
            return editor;
        }

        /// <summary>
        /// The editor: the hosted control fills it and is disabled while the editor is read-only.
        /// </summary>
        private sealed class ControlHostEdit : BaseEdit
        {
            private readonly Control _control;
            private readonly IEditValue _value;
            /// <summary>
            /// True while the editor writes its value into the control, so the control's change
            /// event raised by that write is not echoed back.
            /// </summary>
            private bool _updating;

            public ControlHostEdit(Control control)
            {
                _control = control;
                _value = (IEditValue)control;
                _control.Dock = DockStyle.Fill;
                Controls.Add(_control);
                _value.EditValueChanged += Control_EditValueChanged;
                EditValueChanged += Editor_EditValueChanged;
                // _control is null if this runs during the base constructor, before the readonly
                // field is assigned.
                _control.Enabled = !Properties.ReadOnly;
            }

            private void Control_EditValueChanged(object sender, EventArgs e)
            {
                // Setting EditValue to 5 writes 5 into the control with the flag raised; the
                // control's echo stops here, so EditValue is not set a second time.
                if (!_updating)
                    EditValue = _value.EditValue;
            }

            private void Editor_EditValueChanged(object sender, EventArgs e)
            {
                _updating = true;
                try
                {
                    _value.EditValue = EditValue;
                }
                finally
                {
                    // Cleared in finally so that, even if the control's setter throws, later
                    // changes in the control still reach the editor.
                    _updating = false;
                }
            }

            protected override void OnPropertiesChanged()
            {
                base.OnPropertiesChanged();
                if (_control != null)
                    _control.Enabled = !Properties.ReadOnly;
            }
        }
    }
}
