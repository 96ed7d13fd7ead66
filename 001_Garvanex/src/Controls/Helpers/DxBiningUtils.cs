/*
 * Gives controls a SetupErrorProvider extension taking a DxPropertyErrorManager, with an empty
 * body.
 */
using System.Windows.Forms;

namespace Garvanex.Controls.Helpers
{
    internal static class DxBiningUtils
    {
        public static void SetupErrorProvider(this Control control, DxPropertyErrorManager manager)
        {
        }
    }
}
