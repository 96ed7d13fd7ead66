/*
 * Validation contracts for grids. Items extend the DevExpress IDXDataErrorInfo error reporting
 * with a Validate call. View models expose IsValid, Validate, ActivateError, a GridError event and
 * Refresh, and also support property-change notification and search.
 */
using System;
using System.ComponentModel;

using DevExpress.XtraEditors.DXErrorProvider;

using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.Grids {
    public interface IValidatableGridItem : IDXDataErrorInfo {
        Boolean Validate();
    }

    public interface IValidatableGridViewModel : IViewModel, INotifyPropertyChanged, ISearchable {
        Boolean IsValid { get; }

        Boolean Validate();

        void ActivateError();

        event EventHandler GridError;

        void Refresh();
    }
}
