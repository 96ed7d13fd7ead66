/*
 * Makes CustomIconTextEditControl available as a public Garvanex control type; its parameterless
 * constructor adds nothing, so all behavior comes from the base class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Windows.Forms;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.Utils.Design;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    public class GarvanexIconTextEdit : CustomIconTextEditControl
    {
        public GarvanexIconTextEdit()
        {
        }
    }
}
