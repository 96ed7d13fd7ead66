// Stand-in for DevExpress WinForms: the registry of editors, holding the built-in ones.
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Registrator
{
    public partial class EditorRegistrationInfo
    {
        private static readonly EditorRegistrationInfo DefaultInfo = new EditorRegistrationInfo();

        private EditorRegistrationInfo()
        {
            Editors = new EditorClassInfoCollection();
            // Only the editors added here and any that AddExtra adds are registered, whereas the
            // DevExpress default registry also holds others, such as CalcEdit, RadioGroup and
            // HyperLinkEdit, for which Editors[name] gives null here.
            Add("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit), typeof(TextEditViewInfo), new TextEditPainter(), EditImageIndexes.TextEdit, typeof(TextEditAccessible));
            Add("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), EditImageIndexes.ButtonEdit, typeof(TextEditAccessible));
            Add("MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit), typeof(MemoEditViewInfo), new MemoEditPainter(), EditImageIndexes.MemoEdit, typeof(MemoEditAccessible));
            Add("CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit), typeof(CheckEditViewInfo), new CheckEditPainter(), EditImageIndexes.CheckEdit, typeof(CheckEditAccessible));
            Add("ComboBoxEdit", typeof(ComboBoxEdit), typeof(RepositoryItemComboBox), typeof(ButtonEditViewInfo), new ButtonEditPainter(), EditImageIndexes.ComboBoxEdit, typeof(ComboBoxEditAccessible));
            Add("ImageComboBoxEdit", typeof(ImageComboBoxEdit), typeof(RepositoryItemImageComboBox), typeof(ImageComboBoxEditViewInfo), new ImageComboBoxEditPainter(), EditImageIndexes.ImageComboBoxEdit, typeof(ComboBoxEditAccessible));
            Add("MRUEdit", typeof(MRUEdit), typeof(RepositoryItemMRUEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), EditImageIndexes.ComboBoxEdit, typeof(ComboBoxEditAccessible));
            Add("LookUpEdit", typeof(LookUpEdit), typeof(RepositoryItemLookUpEdit), typeof(LookUpEditViewInfo), new ButtonEditPainter(), EditImageIndexes.LookUpEdit, typeof(PopupEditAccessible));
            Add("DateEdit", typeof(DateEdit), typeof(RepositoryItemDateEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), EditImageIndexes.DateEdit, typeof(PopupEditAccessible));
            Add("TimeEdit", typeof(TimeEdit), typeof(RepositoryItemTimeEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), EditImageIndexes.SpinEdit, typeof(TextEditAccessible));
            Add("TimeSpanEdit", typeof(TimeSpanEdit), typeof(RepositoryItemTimeSpanEdit), typeof(TimeSpanEditViewInfo), new TimeSpanEditPainter(), EditImageIndexes.TimeSpanEdit, typeof(TimeSpanEditAccessible));
            Add("SpinEdit", typeof(SpinEdit), typeof(RepositoryItemSpinEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), EditImageIndexes.SpinEdit, typeof(TextEditAccessible));
            Add("ColorEdit", typeof(ColorEdit), typeof(RepositoryItemColorEdit), typeof(ColorEditViewInfo), new ColorEditPainter(), EditImageIndexes.ColorPickEdit, typeof(PopupEditAccessible));
            Add("TokenEdit", typeof(TokenEdit), typeof(RepositoryItemTokenEdit), typeof(TokenEditViewInfo), new TokenEditPainter(), EditImageIndexes.Default, typeof(TokenEditAccessible));
            Add("TrackBarControl", typeof(TrackBarControl), typeof(RepositoryItemTrackBar), typeof(TrackBarViewInfo), new TrackBarPainter(), EditImageIndexes.TrackBarControl, typeof(TrackBarAccessible));
            Add("PictureEdit", typeof(PictureEdit), typeof(RepositoryItemPictureEdit), typeof(BaseEditViewInfo), new BaseEditPainter(), EditImageIndexes.Default, null);
            Add("ProgressBarControl", typeof(ProgressBarControl), typeof(RepositoryItemProgressBar), typeof(BaseEditViewInfo), new BaseEditPainter(), EditImageIndexes.Default, null);
            Add("MarqueeProgressBarControl", typeof(MarqueeProgressBarControl), typeof(RepositoryItemMarqueeProgressBar), typeof(BaseEditViewInfo), new BaseEditPainter(), EditImageIndexes.Default, null);
            Add("GridLookUpEdit", typeof(GridLookUpEdit), typeof(RepositoryItemGridLookUpEdit), typeof(LookUpEditViewInfo), new ButtonEditPainter(), EditImageIndexes.LookUpEdit, typeof(PopupEditAccessible));
            AddExtra();
        }

        partial void AddExtra();

        public static EditorRegistrationInfo Default { get { return DefaultInfo; } }

        public EditorClassInfoCollection Editors { get; private set; }

        private void Add(string name, System.Type editor, System.Type properties, System.Type viewInfo, BaseControlPainter painter, EditImageIndexes image, System.Type accessible)
        {
            Editors.Add(new EditorClassInfo(name, editor, properties, viewInfo, painter, true, image, accessible));
        }
    }
}
