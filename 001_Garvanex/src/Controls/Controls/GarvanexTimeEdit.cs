/*
 * Time editor that joins the shared Garvanex styling as an editor and caches its preferred sizes.
 * GetPreferredSize remembers the base result for each proposed size, and the Layout handler
 * empties that cache. Cached values therefore last only until the next layout pass.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(TimeEdit))]
    public class GarvanexTimeEdit : TimeEdit, IGarvanexBaseControl
    {
        /// <summary>
        /// Keyed by the exact proposed size, so different proposals each get their own entry.
        /// </summary>
        private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();

        public GarvanexTimeEdit()
        {
            // Clears FixedHeight so the time editor's height can follow layout.
            this.SetStyle(ControlStyles.FixedHeight, false);

            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Helpers.ControlStyleKind.Default,
                UiStyleConrtollerStyle = Style.Editor,
            };

            Layout += GarvanexTimeEdit_Layout;
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size;
            // On a miss the base is asked once and its answer stored. Repeat calls with the same
            // proposed size before the next layout return the stored value.
            if (!_preferredSizes.TryGetValue(proposedSize, out size))
            {
                size = base.GetPreferredSize(proposedSize);
                _preferredSizes[proposedSize] = size;
            }

            return size;
        }

        private void GarvanexTimeEdit_Layout(object sender, LayoutEventArgs e)
        {
            // Clearing on every Layout event makes the next query recompute from the base, so size
            // changes take effect after layout.
            _preferredSizes.Clear();
        }
    }
}
