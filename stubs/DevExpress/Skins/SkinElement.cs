// Stand-in for DevExpress WinForms: an (empty) skin element.
namespace DevExpress.Skins
{
    public class SkinElement
    {
        public SkinElement(string name)
        {
            Name = name;
            Glyph = new SkinGlyph();
        }

        public string Name { get; private set; }
        public SkinGlyph Glyph { get; private set; }
    }
}
