/*
 * A generic repository item whose ControlType is set to the user control type T, which must
 * implement IEditValue.
 */
using System.Windows.Forms;

namespace Garvanex.Controls.CustomRepositoryItem.Generic
{
    public class CustomRepositoryItem<T> : CustomRepositoryItem where T : UserControl, IEditValue
    {
        public CustomRepositoryItem()
        {
            ControlType = typeof(T);
        }
    }
}
