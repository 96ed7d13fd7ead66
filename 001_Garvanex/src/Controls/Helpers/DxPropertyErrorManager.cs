/*
 * Keeps one DevExpress DXErrorProvider on the container for each distinct DataObjectSource of a
 * bound object, so that controls show its validation errors. Setting DataSource detaches from the
 * previous object and disposes its providers. It then registers the new object itself with a null
 * data member, optionally adds the sources an IErrorSource reports, and schedules a refresh of
 * every provider. A Validated event schedules the same refresh. A ValidationError event refreshes
 * at once and moves focus to the first control with an error in tab order. Disposing the container
 * disposes the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Garvanex.Controls.Helpers
{
    public class DxPropertyErrorManager : IDisposable
    {
        private readonly ContainerControl _containerControl;
        /// <summary>
        /// Guards AddDataObjectSource against duplicates: a source already in the set gets no
        /// second provider.
        /// </summary>
        private readonly ISet<DataObjectSource> _dataObjectSources;
        private readonly List<DXErrorProvider> _errorProviders;
        private object _dataSource;
        private bool _disposed;
        private readonly ScheduledAction _scheduledAction = new ScheduledAction();
        private bool _autoPopulateDataObjectSources = true;

        public DxPropertyErrorManager(ContainerControl containerControl)
        {
            _containerControl = containerControl;
            _errorProviders = new List<DXErrorProvider>();
            _dataObjectSources = new HashSet<DataObjectSource>();

            // Ties the manager's lifetime to the container, so disposing the container releases
            // the event subscriptions and providers.
            containerControl.Disposed += containerControl_Disposed;
            _scheduledAction.Action = Refresh;
        }

        public bool AutoPopulateDataObjectSources
        {
            get { return _autoPopulateDataObjectSources; }
            set
            {
                CheckDisposed();
                if (_autoPopulateDataObjectSources == value)
                {
                    return;
                }
                _autoPopulateDataObjectSources = value;
                if (value)
                {
                    // Running the DataSource setter again with the current object rebuilds the
                    // providers, now including the sources the IErrorSource reports; turning the
                    // flag off leaves the existing providers in place until the next assignment.
                    DataSource = _dataSource;
                }
            }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                CheckDisposed();
                AssignDataSource(value);
                if (_autoPopulateDataObjectSources)
                {
                    var errorSource = value as IErrorSource;
                    if (errorSource != null)
                    {
                        // These run after AssignDataSource has registered the object itself, so a
                        // reported source the set already holds adds nothing.
                        foreach (var dataObjectSource in errorSource.GetDataObjectSources())
                        {
                            AddDataObjectSource(dataObjectSource);
                        }
                    }
                }
                _scheduledAction.Schedule();
            }
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            // Must run before _disposed is set, because the DataSource setter throws once the flag
            // is on; assigning null detaches from the error source and disposes every provider.
            DataSource = null;
            _scheduledAction.Dispose();
            _disposed = true;
        }

        public void AddDataObjectSource(DataObjectSource dataObjectSource)
        {
            // HashSet.Add returns false for a source already present, so each distinct source gets
            // exactly one provider, bound to its DataSource and DataMember.
            if (_dataObjectSources.Add(dataObjectSource))
            {
                var dxErrorProvider = new DXErrorProvider(_containerControl)
                    {
                        DataSource = dataObjectSource.DataSource,
                        DataMember = dataObjectSource.DataMember
                    };
                _errorProviders.Add(dxErrorProvider);
            }
        }

        private void AssignDataSource(object dataSource)
        {
            // Unsubscribes from the old object first, so its events stop reaching this manager
            // after the swap.
            var errorSource = _dataSource as IErrorSource;
            if (errorSource != null)
            {
                errorSource.ValidationError -= ErrorSourceValidationError;
                errorSource.Validated -= ErrorSourceValidated;
            }
            _dataSource = dataSource;
            _dataObjectSources.Clear();

            foreach (var dxErrorProvider in _errorProviders)
            {
                dxErrorProvider.Dispose();
            }
            _errorProviders.Clear();

            errorSource = _dataSource as IErrorSource;
            if (errorSource != null)
            {
                errorSource.ValidationError += ErrorSourceValidationError;
                errorSource.Validated += ErrorSourceValidated;
            }
            if (dataSource != null)
            {
                // The object itself always becomes the first source, with a null DataMember; a
                // null data source leaves no providers at all.
                AddDataObjectSource(new DataObjectSource(dataSource, null));
            }
        }

        private void CheckDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("DxPropertyErrorManager");
            }
        }

        private void containerControl_Disposed(object sender, EventArgs e)
        {
            Dispose();
        }

        private void ErrorSourceValidated(object sender, EventArgs e)
        {
            _scheduledAction.Schedule();
        }

        private void ErrorSourceValidationError(object sender, EventArgs e)
        {
            var allControlsWithErrors = new List<Control>();
            foreach (var errorProvider in _errorProviders)
            {
                // Refreshes before querying, so GetControlsWithError reflects the errors just
                // raised rather than the last scheduled refresh.
                errorProvider.RefreshControls();
                var controlsWithErrors = errorProvider.GetControlsWithError().ToList();
                allControlsWithErrors.AddRange(controlsWithErrors);
            }

            if (!allControlsWithErrors.Any())
            {
                return;
            }
            // Sorting with the tab order comparer makes the focused control the first one with an
            // error that a user would reach by tabbing; with no errors, the earlier return leaves
            // focus alone.
            allControlsWithErrors.Sort(UiGlobals.Comparers.DefaultControlTabOrderComparer);
            allControlsWithErrors[0].Focus();
        }

        private void Refresh()
        {
            foreach (var errorProvider in _errorProviders)
            {
                errorProvider.RefreshControls();
            }
        }
    }
}
