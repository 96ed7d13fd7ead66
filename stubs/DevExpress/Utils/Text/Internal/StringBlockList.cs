// Stand-in for DevExpress WinForms: the blocks of a parsed string.
using System.Collections.Generic;

namespace DevExpress.Utils.Text.Internal
{
    public class StringBlockList : List<StringBlock>
    {
        public StringBlockList() { }

        public StringBlockList(IEnumerable<StringBlock> blocks) : base(blocks) { }
    }
}
