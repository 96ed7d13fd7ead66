/*
 * Registers the Panel of an IPanelHolder component with EnableDesignMode under the name "Panel".
 * Components that are not IPanelHolder, or whose Panel is null, get only ParentControlDesigner's
 * behaviour.
 */
namespace Garvanex.Designers
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	using Garvanex.Infrastructure.Ui;

	/// <summary>
	/// Designer to enable drag'n'drop to child panel
	/// </summary>
	public class PanelHolderDesigner : ParentControlDesigner
	{
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			var panelHolder = component as IPanelHolder;

			if (panelHolder == null)
			{
				return;
			}

			var panel = panelHolder.Panel;

			if (panel != null)
			{
				EnableDesignMode(panel, "Panel");
			}
		}
	}
}
