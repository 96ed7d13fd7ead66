/*
 * Holds the memo editor's settings: two colors fixed from UiGlobals when the item is created, the
 * toggle that lets GarvanexMemoEdit swap its back color on IsChanged, and a line count that sets
 * the owning editor's height. It returns the memo edit's class info, so both sides name the same
 * view info and painter. Those two classes only pass their arguments to their DevExpress bases.
 */
using System.ComponentModel;
using System.Drawing;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Accessibility;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Controls
{
	/// <summary>
	/// Repository item for GarvanexMemoEdit that adds changed-value highlighting and sizing by line
	/// count.
	/// </summary>
	public class GarvanexRepositoryItemMemoEdit : RepositoryItemMemoEdit
	{
        /// <summary>
        /// Read when the item is constructed and exposed only through getters, so a later change in
        /// UiGlobals does not reach an existing item.
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;
        private int _preferredHeightLinesCount;
	    private bool _useChangedBackColor;

        [DXCategory("Appearance")]
        public Color ChangedBackColor
        {
            get { return _changedBackColor; }
        }

        [DXCategory("Appearance")]
        public Color DefaultBackColor
        {
            get { return _defaultBackColor; }
        }

        [DefaultValue(0)]
        public int PreferredHeightLinesCount
        {
            get { return _preferredHeightLinesCount; }
            set
            {
                // The value is stored even when zero, but zero neither resizes the owner nor
                // raises OnPropertiesChanged.
                _preferredHeightLinesCount = value;
                if (_preferredHeightLinesCount != 0)
                {
                    // Applies only when an owner edit is attached, and it overwrites any height set
                    // earlier. For example, 3 lines with a default height of 20 gives 60 px.
                    if (OwnerEdit != null)
                        OwnerEdit.Height = _preferredHeightLinesCount * ControlStyles.DefaultHeight;
                    OnPropertiesChanged();
                }
            }
        }

        [DXCategory("Behavior"), DefaultValue(false)]
        public bool UseChangedBackColor {
            get { return _useChangedBackColor; }
            set {
                // Only a real change raises OnPropertiesChanged, since SetField reports false for
                // an equal value.
                if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value))
                    return;
                OnPropertiesChanged();
            }
        }

	    /// <summary>
	    /// Returns the control's static instance, so the item and the control share one class info.
	    /// </summary>
	    protected override EditorClassInfo EditorClassInfo
	    {
			get { return GarvanexMemoEdit.GarvanexMemoEditEditorClassInfo; }
	    }
	}

	public class GarvanexMemoEditViewInfo : MemoEditViewInfo
	{
		public GarvanexMemoEditViewInfo(RepositoryItem item)
			: base(item) { }
	}

	public class GarvanexMemoEditPainter : MemoEditPainter
	{
	    public GarvanexMemoEditPainter() {}
	}
}
