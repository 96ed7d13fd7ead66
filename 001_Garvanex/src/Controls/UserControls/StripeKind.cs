/*
 * Visual kind of a stripe: Default, the zero value, or Warning.
 */
namespace Garvanex.Controls.UserControls {
    public enum StripeKind {
        Default, 
        Warning
    }
}
