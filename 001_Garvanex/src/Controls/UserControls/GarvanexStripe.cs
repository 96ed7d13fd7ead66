using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.UserControls
{
	/// <summary>
	/// A thick coloured line across the top of a view: header colour by default, warning colour for
	/// StripeKind.Warning. BackColor may still be set afterwards.
	/// </summary>
	[ToolboxItem(true)]
	public class GarvanexStripe : GarvanexLine
	{
		private StripeKind _stripeKind;

		public GarvanexStripe()
		{
			UpdateColor();
		}

		[Category("Appearance")]
		[DefaultValue(StripeKind.Default)]
		public StripeKind StripeKind
		{
			get { return _stripeKind; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _stripeKind, value))
					UpdateColor();
			}
		}

		private void UpdateColor()
		{
			BackColor = _stripeKind == StripeKind.Warning ? UiGlobals.WarningBackColor : UiGlobals.HeaderBackColor;
		}
	}
}
