/*
 * Extends the DevExpress grid column with a custom comparer and sort mode, two flags, a best-fit
 * width cap, and separate formatter and format-string pairs for display, search, sorting and text
 * export. Each of those settable properties stores its value and then calls OnChanged. IsAllowed
 * and AutoFit are plain auto-properties with no notification. The Get methods choose the pair a
 * search or text export should use, falling back from the dedicated formatter to DisplayFormatter
 * and DisplayFormat.FormatString.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools.Formatters;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GarvanexGridColumn : DevExpress.XtraGrid.Columns.GridColumn
    {
        #region Fields

        private IComparer _customComparer;

        private DevExpress.XtraGrid.ColumnSortMode _customSortMode = DevExpress.XtraGrid.ColumnSortMode.Value;

        private bool _isSystemColumn;

        private string _searchFormat;

        private ICustomFormatter _searchFormatter;

        private string _sortFormat;

        private ICustomFormatter _sortFormatter;

        private string _textExportFormat;

        private ICustomFormatter _textExportFormatter;

        #endregion Fields

        #region ctor

        public GarvanexGridColumn()
        {
            IsAllowed = true;
        }
        #endregion ctor

        #region Public Properties

        public static int DefaultMaxBestFitWidth { get; set; }

        public bool AutoFit { get; set; }

        public IComparer CustomComparer
        {
            get
            {
                return _customComparer;
            }
            set
            {
                _customComparer = value;
                // OnChanged is the base column's change notification, raised after the field is
                // written so listeners see the new value.
                OnChanged();
            }
        }

        public DevExpress.XtraGrid.ColumnSortMode CustomSortMode
        {
            get
            {
                return _customSortMode;
            }
            set
            {
                _customSortMode = value;
                OnChanged();
            }
        }

        #region Форматирование

        /// <summary>
        /// Every column starts with a DefaultFormatter, so the search and export fallbacks have a
        /// formatter unless this is set to null.
        /// </summary>
        private ICustomFormatter _displayFormatter = new DefaultFormatter();

        public ICustomFormatter DisplayFormatter
        {
            get
            {
                return _displayFormatter;
            }
            set
            {
                _displayFormatter = value;
                OnChanged();
            }
        }

        public bool IsAllowed { get; set; }

        private bool _isSearchable = true;

        public bool IsSearchable
        {
            get
            {
                return _isSearchable;
            }
            set
            {
                _isSearchable = value;
                OnChanged();
            }
        }

        public bool IsSystemColumn
        {
            get
            {
                return _isSystemColumn;
            }
            set
            {
                _isSystemColumn = value;
                OnChanged();
            }
        }

        /// <summary>
        /// The static default is read once per column, when this initializer runs. Changing
        /// DefaultMaxBestFitWidth later affects only columns created afterwards, and until it is
        /// set it is 0.
        /// </summary>
        private int _maxBestFitWidth = DefaultMaxBestFitWidth;

        public int MaxBestFitWidth
        {
            get
            {
                return _maxBestFitWidth;
            }
            set
            {
                _maxBestFitWidth = value;
                OnChanged();
            }
        }

        public string SearchFormat
        {
            get
            {
                return _searchFormat;
            }
            set
            {
                _searchFormat = value;
                OnChanged();
            }
        }

        public ICustomFormatter SearchFormatter
        {
            get
            {
                return _searchFormatter;
            }
            set
            {
                _searchFormatter = value;
                OnChanged();
            }
        }

        public string SortFormat
        {
            get
            {
                return _sortFormat;
            }
            set
            {
                _sortFormat = value;
                OnChanged();
            }
        }

        public ICustomFormatter SortFormatter
        {
            get
            {
                return _sortFormatter;
            }
            set
            {
                _sortFormatter = value;
                OnChanged();
            }
        }

        public string TextExportFormat
        {
            get
            {
                return _textExportFormat;
            }
            set
            {
                _textExportFormat = value;
                OnChanged();
            }
        }

        public ICustomFormatter TextExportFormatter
        {
            get
            {
                return _textExportFormatter;
            }
            set
            {
                _textExportFormatter = value;
                OnChanged();
            }
        }

        #endregion Форматирование

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// The format string follows the formatter. With a SearchFormatter set, SearchFormat is
        /// returned as is, even if null. Otherwise the display format string is returned, with an
        /// empty one turned into null; for example, no SearchFormatter and a FormatString of ""
        /// give null.
        /// </summary>
        public string GetSearchFormat()
        {
            return SearchFormatter != null
                ? SearchFormat
                : !string.IsNullOrEmpty(DisplayFormat.FormatString) ? DisplayFormat.FormatString : null;
        }

        /// <summary>
        /// Pairs with GetSearchFormat: SearchFormatter when set, else DisplayFormatter, which is
        /// null only if it was set to null.
        /// </summary>
        public ICustomFormatter GetSearchFormatter()
        {
            return SearchFormatter ?? DisplayFormatter;
        }

        /// <summary>
        /// Same rule as GetSearchFormat, with TextExportFormatter and TextExportFormat in place of
        /// the search pair.
        /// </summary>
        public string GetTextExportFormat()
        {
            return TextExportFormatter != null
                ? TextExportFormat
                : !string.IsNullOrEmpty(DisplayFormat.FormatString) ? DisplayFormat.FormatString : null;
        }

        /// <summary>
        /// Same fallback as GetSearchFormatter, using TextExportFormatter.
        /// </summary>
        public ICustomFormatter GetTextExportFormatter()
        {
            return TextExportFormatter ?? DisplayFormatter;
        }

        /// <summary>
        /// Runs the action on this column and returns it, so settings can follow a constructor.
        /// </summary>
        public GarvanexGridColumn Do(Action<GarvanexGridColumn> action)
        {
            action(this);
            return this;
        }

        #endregion Methods
    }
}
