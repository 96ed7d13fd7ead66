/*
 * A flow layout panel that creates its own GarvanexControlProperties for itself, starting with no
 * control style, for the designer to change.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.Layouts
{
	/// <summary>
	/// Flow panel that carries the control style its designers set, like GarvanexTableLayoutPanel.
	/// </summary>
	public class GarvanexFlowLayoutPanel : FlowLayoutPanel, IGarvanexControl
	{
		public GarvanexFlowLayoutPanel()
		{
			GarvanexControlProperties = new GarvanexControlProperties(this)
			{
				ControlStyle = ControlStyleKind.None
			};
		}

		/// <summary>
		/// Content visibility makes the designer save the settings inside this object rather than
		/// assign a new one, which the private setter does not allow.
		/// </summary>
		[UsedImplicitly, Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GarvanexControlProperties GarvanexControlProperties { get; private set; }
	}
}
