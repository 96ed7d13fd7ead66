using DevExpress.XtraEditors;

namespace Garvanex.Controls.Helpers
{
    /// <summary>
    /// Exclusivity group of CheckEdits.
    /// </summary>
    /// <typeparam name="TValue">Value type of the group.</typeparam>
    public class CheckEditGroup<TValue> : EditGroup<CheckEdit, TValue>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CheckEditGroup()
            : base(true, false)
        {
        }

        /// <summary>
        /// Checking the box raises EditValueChanged, which clears the other boxes of the group.
        /// </summary>
        protected override void OnTrigger(CheckEdit control)
        {
            control.Checked = true;
        }
    }
}
