// Stand-in for DevExpress WinForms: an item of an image combo box: description, value and image index.
namespace DevExpress.XtraEditors.Controls
{
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { ImageIndex = -1; }

        public ImageComboBoxItem(string description, object value) : this(description, value, -1) { }

        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString() { return Description ?? (Value == null ? string.Empty : Value.ToString()); }
    }
}
