/*
 * Builds a DevExpress grid column for a chosen column kind and wraps it in a fluent binder whose
 * setters change the wrapped column and return the same binder, so calls chain. Constructors
 * either create a new auto-fill or unbound column or adopt an existing one. They install an
 * in-place editor through the static AssignColumnEdit and CreateColumnEdit pair, set whether the
 * column can be searched, and apply the header alignment override. That override is the one piece
 * of state shared across calls: setting it rewrites the header alignment, and AlignHeaderText
 * gives way to it. The formatter methods each take an ICustomFormatter from the given
 * IFormatProvider, one each for display, search, sort and text export.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Editors.GlyphSkinnedMemoEdit;
using Garvanex.Controls.Editors.GlyphSkinnedTextEdit;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Utililities;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace Garvanex.Controls.Grids.Heplers
{
    public class GridColumnBinder
    {
        /// <summary>
        /// Backing field for OverrideHorzAlignment; any value other than HorzAlignment.Default wins
        /// over header alignments passed to AlignHeaderText later.
        /// </summary>
        private HorzAlignment _overrideHorzAlignment;
        /// <summary>
        /// Creates a new auto-fill column bound to fieldName; the header caption is shown only when
        /// caption is non-empty, so passing "" gives a column with its width but no header text.
        /// </summary>
        public GridColumnBinder(GridColumnType gridColumnType, string caption, int width, string fieldName, string name)
        {
            GridColumnType = gridColumnType;
            GridColumn = new GarvanexAutoFillGridColumn
            {
                Caption = caption,
                Width = width,
                FieldName = fieldName,
                Visible = true,
                Name = name,
            }.Do(x => x.OptionsColumn.ShowCaption = !string.IsNullOrEmpty(caption));

            AssignColumnEdit(GridColumn, gridColumnType);
            GridColumn.IsSearchable = gridColumnType != GridColumnType.Image;
            SetDefaultHeaderAlignment();
        }

        /// <summary>
        /// Adopts an existing column, overwriting its FieldName and forcing it visible; caption
        /// display then follows whatever caption the column already has.
        /// </summary>
        public GridColumnBinder(GarvanexGridColumn gridColumn, GridColumnType gridColumnType, string fieldName)
        {
            GridColumnType = gridColumnType;
            gridColumn.FieldName = fieldName;
            gridColumn.Visible = true;
            GridColumn = gridColumn.Do(x => x.OptionsColumn.ShowCaption = !string.IsNullOrEmpty(gridColumn.Caption));
            // An editor already set on the adopted column is kept; only a missing one is filled in
            // from the column type.
            if (GridColumn.ColumnEdit == null)
            {
                AssignColumnEdit(GridColumn, gridColumnType);
            }
            GridColumn.IsSearchable = gridColumnType != GridColumnType.Image;
            SetDefaultHeaderAlignment();
        }

        /// <summary>
        /// Adopts the column as it is, leaving field name, visibility and caption flags alone; with
        /// the default Auto type no editor is created.
        /// </summary>
        public GridColumnBinder(GarvanexGridColumn gridColumn, GridColumnType gridColumnType = GridColumnType.Auto)
        {
            GridColumnType = gridColumnType;
            GridColumn = gridColumn;
            if (GridColumn.ColumnEdit == null)
            {
                AssignColumnEdit(GridColumn, gridColumnType);
            }
            GridColumn.IsSearchable = gridColumnType != GridColumnType.Image;
            SetDefaultHeaderAlignment();
        }

        /// <summary>
        /// Reached only through NewFillerColumn: builds a read-only unbound Object column with
        /// IsAutoFill and a minimum width, which the user cannot focus, edit, move, resize, sort,
        /// group, filter or hide.
        /// </summary>
        private GridColumnBinder(int minWidth, string name)
        {
            GridColumnType = GridColumnType.Auto;
            GridColumn = new GarvanexAutoFillGridColumn
            {
                FieldName = name,
                UnboundType = UnboundColumnType.Object,
                Visible = true,
                Name = name,
                IsAutoFill = true,
                MinWidth = minWidth,
            }.Do(
                x =>
                    {
                        x.OptionsColumn.AllowEdit = false;
                        x.OptionsColumn.AllowFocus = false;
                        x.OptionsColumn.AllowGroup = DefaultBoolean.False;
                        x.OptionsColumn.AllowIncrementalSearch = false;
                        x.OptionsColumn.AllowMerge = DefaultBoolean.False;
                        x.OptionsColumn.AllowMove = false;
                        x.OptionsColumn.AllowShowHide = false;
                        x.OptionsColumn.AllowSize = false;
                        x.OptionsColumn.AllowSort = DefaultBoolean.False;
                        x.OptionsColumn.ShowCaption = false;
                        x.OptionsColumn.ShowInCustomizationForm = false;
                        x.OptionsColumn.ShowInExpressionEditor = false;
                        x.OptionsColumn.TabStop = false;
                        x.OptionsColumn.ReadOnly = true;
                        x.OptionsFilter.AllowAutoFilter = false;
                        x.OptionsFilter.AllowFilter = false;
                        x.OptionsFilter.AllowFilterModeChanging = DefaultBoolean.False;
                    });
            // GridColumnType is Auto here, so this call leaves ColumnEdit unset.
            AssignColumnEdit(GridColumn, GridColumnType);
            GridColumn.IsSearchable = false;
            SetDefaultHeaderAlignment();
        }

        /// <summary>
        /// Unbound column whose cell values are read through accessor and written through mutator,
        /// which may stay null; the name serves as both FieldName and Name, and search is turned
        /// off.
        /// </summary>
        public GridColumnBinder(GridColumnType gridColumnType, string caption, int width, UnboundColumnType columnDataType, string name, Func<object, object> accessor, Action<object, object> mutator = null)
        {
            GridColumnType = gridColumnType;
            GridColumn = new GarvanexUnboundGridColumn
            {
                Caption = caption,
                Width = width,
                FieldName = name,
                UnboundType = columnDataType,
                Visible = true,
                Name = name,
                GetterDelegate = accessor,
                SetterDelegate = mutator,
            }.Do(x => x.OptionsColumn.ShowCaption = !string.IsNullOrEmpty(caption));

            AssignColumnEdit(GridColumn, gridColumnType);
            GridColumn.IsSearchable = false;
            SetDefaultHeaderAlignment();

        }

        /// <summary>
        /// Same shape as the delegate overload but builds an auto-fill column without getter or
        /// setter delegates; search is also off.
        /// </summary>
        public GridColumnBinder(GridColumnType gridColumnType, string caption, int width, UnboundColumnType columnDataType, string name)
        {
            GridColumnType = gridColumnType;
            GridColumn = new GarvanexAutoFillGridColumn
            {
                Caption = caption,
                Width = width,
                FieldName = name,
                UnboundType = columnDataType,
                Visible = true,
                Name = name,
}.Do(x => x.OptionsColumn.ShowCaption = !string.IsNullOrEmpty(caption));
            AssignColumnEdit(GridColumn, gridColumnType);
            GridColumn.IsSearchable = false;
            SetDefaultHeaderAlignment();
        }

        public GarvanexGridColumn GridColumn { get; private set; }
        public GridColumnType GridColumnType { get; private set; }

        /// <summary>
        /// Setting the value applies it to the header at once; setting it back to Default does not
        /// undo an earlier override, because SetDefaultHeaderAlignment only writes non-Default
        /// values.
        /// </summary>
        public HorzAlignment OverrideHorzAlignment
        {
            get { return _overrideHorzAlignment; }
            set
            {
                _overrideHorzAlignment = value;
                SetDefaultHeaderAlignment();
            }
        }

        /// <summary>
        /// UseTextOptions must be switched on, or the cell appearance's alignment is not used.
        /// </summary>
        public GridColumnBinder AlignCellText(HorzAlignment horzAlignment)
        {
            GridColumn.AppearanceCell.TextOptions.HAlignment = horzAlignment;
            GridColumn.AppearanceCell.Options.UseTextOptions = true;
            return this;
        }

        /// <summary>
        /// Acts only on Image columns, where the editor is a picture edit; for any other type the
        /// call does nothing.
        /// </summary>
        public GridColumnBinder AlignContent(ContentAlignment alignment)
        {
            if (GridColumnType == GridColumnType.Image)
            {
                (GridColumn.ColumnEdit as RepositoryItemPictureEdit).PictureAlignment = alignment;
            }
            return this;
        }

        /// <summary>
        /// The override wins: with OverrideHorzAlignment set to Far, calling this with Near still
        /// gives a Far header.
        /// </summary>
        public GridColumnBinder AlignHeaderText(HorzAlignment horzAlignment)
        {
            GridColumn.AppearanceHeader.TextOptions.HAlignment = OverrideHorzAlignment != HorzAlignment.Default
                                                                     ? OverrideHorzAlignment
                                                                     : horzAlignment;
            GridColumn.AppearanceHeader.Options.UseTextOptions = true;
            return this;
        }

        /// <summary>
        /// By default the header follows the cell alignment, still subject to the override; pass
        /// alignHeader false to change only the cells.
        /// </summary>
        public GridColumnBinder AlignText(HorzAlignment horzAlignment, bool alignHeader = true)
        {
            AlignCellText(horzAlignment);
            if (alignHeader) AlignHeaderText(horzAlignment);
            return this;
        }

        /// <summary>
        /// Works on the column's editor, so it relies on one having been set by AssignColumnEdit or
        /// already present on an adopted column.
        /// </summary>
        public GridColumnBinder AllowHtmlDraw(ImageCollection htmlImages)
        {
            GridColumn.ColumnEdit.AllowHtmlDraw(htmlImages);
            return this;
        }

        /// <summary>
        /// Auto leaves ColumnEdit as it is; any other type replaces it with a new repository item
        /// from CreateColumnEdit.
        /// </summary>
        [Localizable(false)]
        public static void AssignColumnEdit(GridColumn gridColumn, GridColumnType gridColumnType)
        {
            if (gridColumnType != GridColumnType.Auto)
            {
                gridColumn.ColumnEdit = CreateColumnEdit(gridColumnType);
            }
        }
        /// <summary>
        /// Returns a new repository item on every call. Text and SimpleHtmlText produce the same
        /// editor setup. Auto and any other unlisted type reach the throw, which is why
        /// AssignColumnEdit filters out Auto first.
        /// </summary>
        [Localizable(false)]
        public static RepositoryItem CreateColumnEdit(GridColumnType gridColumnType)
        {
            switch (gridColumnType)
            {
                case GridColumnType.Image:
                    // Read-only picture cells with no context menu; a null value is drawn as a
                    // single space.
                    return new RepositoryItemPictureEdit
                    {
                        NullText = " ",
                        ReadOnly = true,
                        ShowMenu = false,
                    };

                case GridColumnType.Text:
                    return new RepositoryItemGlyphSkinnedTextEdit
                    {
                        AllowGlyphSkinning = DefaultBoolean.True
                    };

                case GridColumnType.Lookup:
                    return new RepositoryItemLookUpEdit
                    {
                    };
                case GridColumnType.GridLookup:
                    return new RepositoryItemGridLookUpEdit
                    {
                    };


                case GridColumnType.BooleanCheckbox:
                    return new RepositoryItemCheckEdit
                    {
                    };

                case GridColumnType.Memo:
                    return new RepositoryItemGlyphSkinnedMemoEdit
                    {
                        AllowGlyphSkinning = DefaultBoolean.True
                    };

                case GridColumnType.SimpleHtmlText:
                    return new RepositoryItemGlyphSkinnedTextEdit
                    {
                        AllowGlyphSkinning = DefaultBoolean.True
                    };

                case GridColumnType.ProgressBar:
                    // Adds 4 pixels of padding above and below the bar and shows the title text.
                    return new RepositoryItemProgressBar
                    {
                        ProgressPadding = new Padding(0, 4, 0, 4),
                        ShowTitle = true,
                    };

                case GridColumnType.Color:
                    return new RepositoryItemColorEdit
                    {
                        ColorAlignment = HorzAlignment.Near,
                    };
            }
            throw new ArgumentOutOfRangeException("gridColumnType");
        }

        /// <summary>
        /// SortMode is forced to Custom so the grid sorts with this comparer; customSortMode is
        /// stored separately in CustomSortMode.
        /// </summary>
        public GridColumnBinder CompareWith(IComparer comparer, ColumnSortMode customSortMode)
        {
            GridColumn.CustomComparer = comparer;
            GridColumn.SortMode = ColumnSortMode.Custom;
            GridColumn.CustomSortMode = customSortMode;
            return this;
        }

        public GridColumnBinder CompareWith<T>(IComparer<T> comparer, ColumnSortMode customSortMode)
        {
            // ComparerWrapper<T> adapts the typed comparer to the non-generic CustomComparer
            // property.
            GridColumn.CustomComparer = new ComparerWrapper<T>(comparer);
            GridColumn.SortMode = ColumnSortMode.Custom;
            GridColumn.CustomSortMode = customSortMode;
            return this;
        }

        public GridColumnBinder Do(Action<GridColumnBinder> action)
        {
            action(this);
            return this;
        }

        /// <summary>
        /// Sets both the DevExpress format info and the column's own DisplayFormatter. The
        /// formatter is whatever the provider returns for ICustomFormatter; a null result stays
        /// null, and an object of another type makes the cast throw InvalidCastException.
        /// </summary>
        public GridColumnBinder FormatWith(IFormatProvider formatProvider, string format = null)
        {
            GridColumn.DisplayFormat.FormatType = FormatType.Custom;
            GridColumn.DisplayFormat.Format = formatProvider;
            GridColumn.DisplayFormat.FormatString = format;
            GridColumn.DisplayFormatter = (ICustomFormatter)formatProvider.GetFormat(typeof(ICustomFormatter));

            return this;
        }

        /// <summary>
        /// The out parameter hands the column to the caller partway through a chain without
        /// breaking the chain.
        /// </summary>
        public GridColumnBinder GetGridColumn(out GridColumn gridColumn)
        {
            gridColumn = GridColumn;
            return this;
        }

        public GridColumnBinder HideCaption()
        {
            return Do(x => x.GridColumn.OptionsColumn.ShowCaption = false);
        }

        public static GridColumnBinder NewFillerColumn(int minWidth, string name)
        {
            return new GridColumnBinder(minWidth, name);
        }

        public GridColumnBinder Readonly()
        {
            GridColumn.OptionsColumn.ReadOnly = true;
            return this;
        }

        public GridColumnBinder Search(bool search = true)
        {
            GridColumn.IsSearchable = search;
            return this;
        }

        public GridColumnBinder SearchWith(IFormatProvider formatProvider, string format = null)
        {
            GridColumn.SearchFormatter = (ICustomFormatter)formatProvider.GetFormat(typeof(ICustomFormatter));
            GridColumn.SearchFormat = format;
            return this;
        }

        /// <summary>
        /// IsAllowed and Visible move together, so a disallowed column is also hidden, and allowing
        /// it shows it again.
        /// </summary>
        public GridColumnBinder SetAllowed(bool allowed)
        {
            Do(x => x.GridColumn.IsAllowed = allowed);
            Do(x => x.GridColumn.Visible = allowed);
            return this;
        }

        public GridColumnBinder SetCaption(string caption)
        {
            Do(x => x.GridColumn.Caption = caption);
            return this;
        }

        /// <summary>
        /// Turns on a fixed width and also turns off user resizing.
        /// </summary>
        public GridColumnBinder SetFixedWidth()
        {
            GridColumn.OptionsColumn.FixedWidth = true;
            GridColumn.OptionsColumn.AllowSize = false;
            return this;
        }

        public GridColumnBinder SetFont(Font font)
        {
            GridColumn.AppearanceCell.Font = font;
            GridColumn.AppearanceCell.Options.UseFont = true;
            return this;
        }

        public GridColumnBinder Sort(bool sort = true)
        {
            GridColumn.OptionsColumn.AllowSort = sort ? DefaultBoolean.True : DefaultBoolean.False;
            return this;
        }

        /// <summary>
        /// Unlike the comparer overloads, this one leaves SortMode alone and only sets the
        /// formatter and format used for sorting.
        /// </summary>
        public GridColumnBinder CompareWith(IFormatProvider formatProvider, string format = null)
        {
            GridColumn.SortFormatter = (ICustomFormatter)formatProvider.GetFormat(typeof(ICustomFormatter));
            GridColumn.SortFormat = format;
            return this;
        }

        /// <summary>
        /// Formatter and format used when the column's text is exported, obtained from the provider
        /// the same way as the display formatter.
        /// </summary>
        public GridColumnBinder TextExportWith(IFormatProvider formatProvider, string format = null)
        {
            GridColumn.TextExportFormatter = (ICustomFormatter)formatProvider.GetFormat(typeof(ICustomFormatter));
            GridColumn.TextExportFormat = format;
            return this;
        }

        /// <summary>
        /// Valid only for Lookup columns; any other type throws ArgumentOutOfRangeException naming
        /// "lookup". The list is bound as the data source first, then empty and emptyText set how
        /// an empty value is handled.
        /// </summary>
        public GridColumnBinder UseLookup(IList<ILookupEntry> lookup, object empty = null, string emptyText = "")
        {
            if (GridColumnType == GridColumnType.Lookup)
            {
                (GridColumn.ColumnEdit as RepositoryItemLookUpEdit)
                    .BindLookupEditSource(lookup)
                    .HandleEmpty(empty, emptyText);
            }
            else
            {
                throw new ArgumentOutOfRangeException("lookup");
            }

            return this;
        }

        /// <summary>
        /// Writes the header alignment only when an override is set, so a header alignment set
        /// without one is left unchanged.
        /// </summary>
        private GridColumnBinder SetDefaultHeaderAlignment()
        {
            if (OverrideHorzAlignment != HorzAlignment.Default)
            {
                GridColumn.AppearanceHeader.TextOptions.HAlignment = OverrideHorzAlignment;
                GridColumn.AppearanceHeader.Options.UseTextOptions = true;
            }
            return this;
        }
    }
}
