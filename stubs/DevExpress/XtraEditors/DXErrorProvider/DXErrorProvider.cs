// Stand-in for DevExpress WinForms: shows the errors of a data source's properties next to the controls bound to them (over a WinForms ErrorProvider).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : Component
    {
        private readonly Dictionary<Control, ErrorInfo> _errors = new Dictionary<Control, ErrorInfo>();
        private readonly ErrorProvider _provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private object _dataSource;
        private string _dataMember;

        public DXErrorProvider(ContainerControl parentControl) { ContainerControl = parentControl; }

        public ContainerControl ContainerControl { get; set; }

        public object DataSource { get { return _dataSource; } set { _dataSource = value; RefreshControls(); } }

        public string DataMember { get { return _dataMember; } set { _dataMember = value; RefreshControls(); } }

        internal void SetError(Control control, string errorText) { SetError(control, errorText, ErrorType.Default); }

        /// <summary>Shows (or, with an empty text or ErrorType.None, clears) the error icon next to the control.</summary>
        internal void SetError(Control control, string errorText, ErrorType errorType)
        {
            if (control == null) return;
            if (string.IsNullOrEmpty(errorText) || errorType == ErrorType.None)
            {
                _errors.Remove(control);
                _provider.SetError(control, string.Empty);
                return;
            }
            _errors[control] = new ErrorInfo(errorText, errorType);
            _provider.SetIconAlignment(control, ErrorIconAlignment.MiddleRight);
            // The error type is only recorded here, and every type shows the same WinForms error
            // icon. DevExpress's DXErrorProvider shows a different icon for types such as
            // Information, Warning and Critical.
            _provider.SetError(control, errorText);
        }

        public string GetError(Control control)
        {
            ErrorInfo info;
            return control != null && _errors.TryGetValue(control, out info) ? info.ErrorText : string.Empty;
        }

        internal void ClearErrors()
        {
            foreach (var control in new List<Control>(_errors.Keys)) _provider.SetError(control, string.Empty);
            _errors.Clear();
        }

        /// <summary>The controls that show an error now.</summary>
        public IList<Control> GetControlsWithError()
        {
            return new List<Control>(_errors.Keys);
        }

        /// <summary>Asks the data object for the error of each property a control under the container is bound to, and shows it.</summary>
        public void RefreshControls()
        {
            if (ContainerControl == null) return;
            var target = ResolveTarget();
            foreach (var control in new List<Control>(_errors.Keys))
                if (control.IsDisposed) _errors.Remove(control);
            if (target == null)
            {
                ClearErrors();
                return;
            }
            RefreshControls(ContainerControl, target);
        }

        private void RefreshControls(Control parent, object target)
        {
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                {
                    var property = GetBoundProperty(binding, target);
                    if (property == null) continue;
                    var info = GetPropertyError(target, property);
                    SetError(control, info.ErrorText, info.ErrorType);
                }
                if (control.HasChildren) RefreshControls(control, target);
            }
        }

        private object ResolveTarget()
        {
            if (_dataSource == null || string.IsNullOrEmpty(_dataMember)) return _dataSource;
            var property = TypeDescriptor.GetProperties(_dataSource).Find(_dataMember, false);
            return property == null ? null : property.GetValue(_dataSource);
        }

        private string GetBoundProperty(Binding binding, object target)
        {
            var member = binding.BindingMemberInfo.BindingMember;
            // A member with a path (Pass1.Value) names a property of a nested object, not of the target.
            if (ReferenceEquals(binding.DataSource, target) && member.IndexOf('.') < 0) return binding.BindingMemberInfo.BindingField;
            if (ReferenceEquals(binding.DataSource, _dataSource) && !string.IsNullOrEmpty(_dataMember) && member.StartsWith(_dataMember + ".", StringComparison.Ordinal))
                return member.Substring(_dataMember.Length + 1);
            var manager = binding.BindingManagerBase;
            if (manager != null && manager.Count > 0 && ReferenceEquals(manager.Current, target)) return binding.BindingMemberInfo.BindingField;
            return null;
        }

        private static ErrorInfo GetPropertyError(object target, string property)
        {
            var info = new ErrorInfo();
            var dx = target as IDXDataErrorInfo;
            if (dx != null)
            {
                dx.GetPropertyError(property, info);
                return info;
            }
            var plain = target as IDataErrorInfo;
            if (plain != null)
            {
                info.ErrorText = plain[property];
                info.ErrorType = string.IsNullOrEmpty(info.ErrorText) ? ErrorType.None : ErrorType.Critical;
            }
            return info;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearErrors();
                _provider.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
