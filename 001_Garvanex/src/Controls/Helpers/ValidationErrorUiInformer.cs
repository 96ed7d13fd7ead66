/*
 * Shows a single error dialog when the bound IErrorSource raises ValidationError, listing the
 * first Error-severity message for each source and property. Messages are ordered by the tab order
 * of the controls bound to those properties when the container sits on a form, and otherwise by
 * source and then property name. Disposing the container detaches from the data source.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;
using Garvanex.Properties;

namespace Garvanex.Controls.Helpers
{
    /// <summary>
    /// Class responsible for informing UI about validation errors.
    /// </summary>
    public class ValidationErrorUiInformer : IDisposable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="containerControl">containerControl</param>
        public ValidationErrorUiInformer(ContainerControl containerControl)
        {
            _containerControl = containerControl;
            _containerControl.Disposed += _containerControl_Disposed;
        }

        /// <summary>
        /// DataSource.
        /// </summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                // Assigning the same object again returns early, so the handler is never attached
                // twice to one source.
                if (Equals(_dataSource, value))
                {
                    return;
                }
                var errorSource = _dataSource as IErrorSource;
                if (errorSource != null)
                {
                    errorSource.ValidationError -= ErrorSourceValidationError;
                }
                _dataSource = value;
                errorSource = _dataSource as IErrorSource;
                if (errorSource != null)
                {
                    errorSource.ValidationError += ErrorSourceValidationError;
                }
            }
        }

        public void Dispose()
        {
            DataSource = null;
        }

        private void _containerControl_Disposed(object sender, EventArgs e)
        {
            Dispose();
        }

        private void ErrorSourceValidationError(object sender, EventArgs e)
        {
            var errorSource = (IErrorSource) sender;
            // A null LastValidationResult means there is nothing to report, so no dialog opens.
            if (errorSource.LastValidationResult == null)
            {
                return;
            }
            var form = _containerControl.ParentForm;
            var errors = errorSource.LastValidationResult.ValidationErrors
                .Where(x => x.Severity == ValidationSeverity.Error);

            // OrderBy is stable, so errors that map to the same control keep their original
            // relative order.
            var orderedErrors = form != null
                ? errors.OrderBy(
                    x => form.Controls.FindControlBoundToProperty(x.Source, x.PropertyName),
                    UiGlobals.Comparers.DefaultControlTabOrderComparer)
                : errors.OrderBy(x => (object) x.Source).ThenBy(x => x.PropertyName);

            // GroupBy keeps groups in order of first appearance, so each field contributes only
            // its earliest error in that order: two errors on one property and one on another
            // yield two messages.
            var firstErrorPerField =
                orderedErrors
                .GroupBy(x => new { x.Source, x.PropertyName })
                .Select(x => x.First())
                .ToList();

            var message =
                string.Join(
                    Environment.NewLine + Environment.NewLine,
                    firstErrorPerField.Select(x => x.Message));

            // When no Error-severity entries remain, the joined message is empty and no dialog is
            // shown.
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            DialogUtils.ShowError(message, Resources.ValidationErrorUiInformer_ErrorSourceValidationError_Header, Resources.ValidationErrorUiInformer_ErrorSourceValidationError_Caption);
        }

        private readonly ContainerControl _containerControl;
        private object _dataSource;
    }
}
