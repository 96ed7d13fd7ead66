// Stand-in for DevExpress WinForms: settings of a lookup: data source with display and value members.
using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object _dataSource;
        private string _displayMember = string.Empty;
        private string _valueMember = string.Empty;
        private PopupFilterMode _popupFilterMode;

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (ReferenceEquals(_dataSource, value)) return;
                var oldList = _dataSource as IBindingList;
                if (oldList != null) oldList.ListChanged -= DataSourceListChanged;
                _dataSource = value;
                var newList = _dataSource as IBindingList;
                if (newList != null) newList.ListChanged += DataSourceListChanged;
                OnDataSourceChanged();
            }
        }

        public string DisplayMember { get { return _displayMember; } set { _displayMember = value ?? string.Empty; OnPropertiesChanged(); } }
        public string ValueMember { get { return _valueMember; } set { _valueMember = value ?? string.Empty; OnPropertiesChanged(); } }
        public PopupFilterMode PopupFilterMode { get { return _popupFilterMode; } set { _popupFilterMode = value; OnPropertiesChanged(); } }
        public bool ShowFooter { get; set; }

        private void DataSourceListChanged(object sender, ListChangedEventArgs e) { OnPropertiesChanged(); }

        protected virtual void OnDataSourceChanged() { OnPropertiesChanged(); }

        /// <summary>The rows of the data source.</summary>
        internal IList GetRows()
        {
            var list = _dataSource as IList;
            if (list != null) return list;
            var source = _dataSource as IListSource;
            if (source != null) return source.GetList();
            var result = new ArrayList();
            var enumerable = _dataSource as IEnumerable;
            if (enumerable != null) foreach (var row in enumerable) result.Add(row);
            return result;
        }

        internal object GetRowValue(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            var property = TypeDescriptor.GetProperties(row).Find(member, true);
            return property == null ? null : property.GetValue(row);
        }

        /// <summary>The row whose value member equals the key, or null.</summary>
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            foreach (var row in GetRows())
                if (KeyEquals(GetRowValue(row, ValueMember), keyValue)) return row;
            return null;
        }

        internal object GetDisplayValueByKeyValue(object keyValue)
        {
            var row = GetDataSourceRowByKeyValue(keyValue);
            return row == null ? null : GetRowValue(row, DisplayMember);
        }

        internal object GetKeyValueByDisplayText(string text)
        {
            foreach (var row in GetRows())
            {
                var display = GetRowValue(row, DisplayMember);
                if (string.Equals(display == null ? null : display.ToString(), text, StringComparison.CurrentCultureIgnoreCase))
                    return GetRowValue(row, ValueMember);
            }
            return null;
        }

        internal static bool KeyEquals(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null) return false;
            try
            {
                return a is IConvertible && b is IConvertible && Equals(a, Convert.ChangeType(b, a.GetType()));
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal override object FormatValue(object editValue)
        {
            if (editValue == null || editValue is DBNull) return editValue;
            var row = GetDataSourceRowByKeyValue(editValue);
            return row == null ? editValue : GetRowValue(row, DisplayMember);
        }

        internal override void AssignCore(RepositoryItem item)
        {
            base.AssignCore(item);
            var source = item as RepositoryItemLookUpEditBase;
            if (source == null) return;
            _displayMember = source._displayMember;
            _valueMember = source._valueMember;
            _popupFilterMode = source._popupFilterMode;
            DataSource = source.DataSource;
        }
    }
}
