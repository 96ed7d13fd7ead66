/*
 * Identified by Id, this contract holds a default DialogResult, IsBypass and IsBypassed flags, and
 * a Boolean-returning Apply that takes a DialogResult.
 */
using System;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Tools {
    public interface IDefaultDialogResultProvider {
        String Id { get; }
        Boolean IsBypass { get; }
        DialogResult DialogResult { get; }
        Boolean Apply(DialogResult dialogResult);
        Boolean IsBypassed { get; }
    }
}
