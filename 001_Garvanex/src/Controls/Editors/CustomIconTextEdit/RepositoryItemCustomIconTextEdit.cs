using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Accessibility;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Editors.CustomIconTextEdit
{
    /// <summary>
    /// Repository item of CustomIconTextEditControl: one image beside the text, on the side
    /// ImageHorizontalAlignment picks, right unless set.
    /// </summary>
    [UserRepositoryItem("RegisterCustomIconTextEdit")]
    public class RepositoryItemCustomIconTextEdit : RepositoryItemTextEdit
    {
        private Image _image;
        private ImageHorizontalAlignment _imageHorizontalAlignment = ImageHorizontalAlignment.Right;

        static RepositoryItemCustomIconTextEdit()
        {
            RegisterCustomIconTextEdit();
        }

        public override string EditorTypeName
        {
            get { return "CustomIconTextEdit"; }
        }

        /// <summary>
        /// Null leaves no icon and gives the text the whole width.
        /// </summary>
        [Category("Appearance"), DefaultValue(null)]
        public Image Image
        {
            get { return _image; }
            set
            {
                if (Equals(_image, value)) return;

                _image = value;
                OnPropertiesChanged();
            }
        }

        [Category("Appearance"), DefaultValue(ImageHorizontalAlignment.Right)]
        public ImageHorizontalAlignment ImageHorizontalAlignment
        {
            get { return _imageHorizontalAlignment; }
            set
            {
                if (_imageHorizontalAlignment == value) return;

                _imageHorizontalAlignment = value;
                OnPropertiesChanged();
            }
        }

        public event IconClickEventHandler IconClick;

        /// <summary>
        /// Guard makes repeated calls harmless; adding the same editor name twice to the global
        /// registry is skipped.
        /// </summary>
        public static void RegisterCustomIconTextEdit()
        {
            if (EditorRegistrationInfo.Default.Editors.Contains("CustomIconTextEdit"))
            {
                return;
            }
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("CustomIconTextEdit", typeof(CustomIconTextEditControl),
                typeof(RepositoryItemCustomIconTextEdit), typeof(CustomIconTextEditViewInfo), new CustomIconTextEditPainter(), true,
                EditImageIndexes.TextEdit, typeof(TextEditAccessible)));
        }

        /// <summary>
        /// The sender is the editor that owns the item, or the item itself when it has none.
        /// </summary>
        protected internal virtual void RaiseIconClick(MouseEventArgs e)
        {
            var handler = IconClick;
            if (handler != null)
                handler((object)OwnerEdit ?? this, e);
        }
    }
}
