// Stand-in for DevExpress WinForms: registry of skins and skin assemblies.
using System.Collections.Generic;
using System.Reflection;

namespace DevExpress.Skins
{
    public class SkinManager
    {
        private static readonly SkinManager DefaultManager = new SkinManager();
        private readonly List<Assembly> _assemblies = new List<Assembly>();
        private readonly Dictionary<string, Skin> _skins = new Dictionary<string, Skin>();

        public static SkinManager Default { get { return DefaultManager; } }

        public void RegisterAssembly(Assembly assembly)
        {
            if (assembly != null && !_assemblies.Contains(assembly)) _assemblies.Add(assembly);
        }

        public Skin GetSkin(string name)
        {
            Skin skin;
            // Any name, including one that no registered assembly holds, gets a new empty Skin
            // here, whereas the real SkinManager loads its skins from the registered skin
            // assemblies.
            if (!_skins.TryGetValue(name ?? string.Empty, out skin))
                _skins[name ?? string.Empty] = skin = new Skin(name);
            return skin;
        }
    }
}
