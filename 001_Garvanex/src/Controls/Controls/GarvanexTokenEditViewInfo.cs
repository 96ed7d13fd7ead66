/*
 * Token edit view info that fixes the spacing between token rows at 2 and the content margin at 3.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Controls
{
	public class GarvanexTokenEditViewInfo : TokenEditViewInfo
	{
		public GarvanexTokenEditViewInfo(RepositoryItem item)
			: base(item) { }

		protected override int IndentBetweenRows { get { return 2; } }

		protected override int ContentRectMargin { get { return 3; } }
	}
}
