// Stand-in for DevExpress WinForms: settings of a number editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemBaseSpinEdit
    {
        private decimal _minValue;
        private decimal _maxValue;

        public RepositoryItemSpinEdit() { Increment = 1; }

        public decimal MinValue { get { return _minValue; } set { _minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get { return _maxValue; } set { _maxValue = value; OnPropertiesChanged(); } }
        /// <summary>
        /// Increment is public in DevExpress; this stub makes it and IsFloatValue internal, so only
        /// this assembly can set them.
        /// </summary>
        internal decimal Increment { get; set; }
        internal bool IsFloatValue { get; set; }

        internal override void AssignCore(RepositoryItem item)
        {
            base.AssignCore(item);
            var source = item as RepositoryItemSpinEdit;
            if (source == null) return;
            _minValue = source._minValue;
            _maxValue = source._maxValue;
            Increment = source.Increment;
            IsFloatValue = source.IsFloatValue;
        }
    }
}
