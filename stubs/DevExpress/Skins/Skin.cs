// Stand-in for DevExpress WinForms: a named set of skin elements; each look-up gives an empty element.
using System.Collections.Generic;

namespace DevExpress.Skins
{
    public class Skin
    {
        private readonly Dictionary<string, SkinElement> _elements = new Dictionary<string, SkinElement>();

        public Skin(string name) { Name = name; }

        public string Name { get; private set; }

        public SkinElement this[string elementName]
        {
            get
            {
                SkinElement element;
                if (!_elements.TryGetValue(elementName ?? string.Empty, out element))
                    _elements[elementName ?? string.Empty] = element = new SkinElement(elementName);
                return element;
            }
        }
    }
}
