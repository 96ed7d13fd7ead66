/*
 * Tree-list column that has filtering and auto-filter turned off from the start, and whose caption
 * reads back in upper case unless ForceUpperCaseCaption is false. The setter stores the caption
 * unchanged; only the getter converts it, using the current culture.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraTreeList.Columns;

namespace Garvanex.Controls.Grids.CustomTreeList
{
    public class GarvanexTreeListColumn : TreeListColumn
    {
        #region Fields

        private bool? _forceUpperCaseCaption;

        #endregion Fields

        #region ctor

        public GarvanexTreeListColumn()
        {
            OptionsFilter.AllowFilter = false;
            OptionsFilter.AllowAutoFilter = false;
        }

        #endregion ctor

        #region Public Properties

        public override string Caption
        {
            get
            {
                // Null and true both give upper case. With a caption of "Name", null or true gives
                // "NAME" and false gives "Name"; a null caption is returned as null.
                return (base.Caption == null || ForceUpperCaseCaption.HasValue && !ForceUpperCaseCaption.Value)
                    ? base.Caption
                    : base.Caption.ToUpper();
            }
            set
            {
                base.Caption = value;
            }
        }

        [DefaultValue(null)]
        public bool? ForceUpperCaseCaption
        {
            get
            {
                return _forceUpperCaseCaption;
            }
            set
            {
                if (PropertyChangedNotifier.SetField(ref _forceUpperCaseCaption, value))
                {
                    Changed();
                }
            }
        }

        #endregion Public Properties
    }
}
