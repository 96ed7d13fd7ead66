// Stand-in for DevExpress WinForms: a named image list component.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollection : Component
    {
        private readonly List<Image> _images = new List<Image>();
        private readonly List<string> _names = new List<string>();

        public ImageCollection() { }

        public ImageCollection(IContainer container) { if (container != null) container.Add(this); }

        public void AddImage(Image image, string name)
        {
            _images.Add(image);
            _names.Add(name);
        }

        /// <summary>Looks an image up by its name, or by its index written as a number.</summary>
        public Image GetImage(string name)
        {
            var i = _names.IndexOf(name);
            if (i >= 0) return _images[i];
            int index;
            return int.TryParse(name, out index) && index >= 0 && index < _images.Count ? _images[index] : null;
        }
    }
}
