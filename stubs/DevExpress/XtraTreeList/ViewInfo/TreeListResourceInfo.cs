// Stand-in for DevExpress WinForms: sizes of the tree list's fixed elements.
using System.Drawing;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListResourceInfo
    {
        private readonly TreeList _treeList;

        internal TreeListResourceInfo(TreeList treeList)
        {
            _treeList = treeList;
        }

        public int LevelWidth { get { return _treeList.TreeLevelWidth; } }

        public Size PlusMinusButtonSize { get { return new Size(9, 9); } }

        /// <summary>Empty when the tree shows no check boxes.</summary>
        public Size CheckBoxSize { get { return _treeList.OptionsView.ShowCheckBoxes ? new Size(18, 13) : Size.Empty; } }

        /// <summary>Empty: the stand-in shows no node images.</summary>
        public Size SelectImageSize { get { return Size.Empty; } }

        /// <summary>Empty: the stand-in shows no node images.</summary>
        public Size StateImageSize { get { return Size.Empty; } }
    }
}
