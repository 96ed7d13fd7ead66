// Stand-in for DevExpress WinForms: settings of a picture editor.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private ContentAlignment _pictureAlignment = ContentAlignment.MiddleCenter;
        /// <summary>
        /// SizeMode defaults to Zoom in this stub, while DevExpress's picture editor defaults to
        /// Clip.
        /// </summary>
        private PictureBoxSizeMode _sizeMode = PictureBoxSizeMode.Zoom;

        public override string EditorTypeName { get { return "PictureEdit"; } }

        public ContentAlignment PictureAlignment { get { return _pictureAlignment; } set { _pictureAlignment = value; OnPropertiesChanged(); } }
        internal PictureBoxSizeMode SizeMode { get { return _sizeMode; } set { _sizeMode = value; OnPropertiesChanged(); } }
        public bool ShowMenu { get; set; }
    }
}
