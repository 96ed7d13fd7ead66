// Stand-in for DevExpress WinForms: the item placements of a menu.
using System.Collections;

namespace DevExpress.XtraBars
{
    public class LinksInfo : CollectionBase
    {
        internal int Add(LinkPersistInfo info)
        {
            return List.Add(info);
        }

        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (var info in infos) List.Add(info);
        }
    }
}
