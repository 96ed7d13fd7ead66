/*
 * Contract for objects exposing an untyped EditValue with an EditValueChanged event.
 */
using System;

namespace Garvanex.Controls.CustomRepositoryItem {
    public interface IEditValue {
        object EditValue { get; set; }

        event EventHandler EditValueChanged;
    }
}
