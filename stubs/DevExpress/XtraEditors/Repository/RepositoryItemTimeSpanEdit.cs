// Stand-in for DevExpress WinForms: settings of a duration editor.
using System;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeSpanEdit : RepositoryItemBaseSpinEdit
    {
        public RepositoryItemTimeSpanEdit()
        {
            MinValue = TimeSpan.Zero;
            MaxValue = TimeSpan.MaxValue;
            Mask.EditMask = "hh:mm:ss";
        }

        public override string EditorTypeName { get { return "TimeSpanEdit"; } }

        public virtual TimeEditStyle TimeEditStyle { get; set; }
        public TimeSpan MinValue { get; set; }
        public TimeSpan MaxValue { get; set; }
    }
}
