/*
 * Grid command contract: a settable IsCollapsed flag plus an ExpandCollapseAll operation.
 */
namespace Garvanex.Controls.UserControls {
    public interface IGridCommands {
        bool IsCollapsed { get; set; }
        void ExpandCollapseAll();
    }
}
