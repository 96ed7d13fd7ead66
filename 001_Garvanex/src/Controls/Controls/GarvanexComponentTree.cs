/*
 * Shows ComponentGridItem records as a checkbox tree and keeps each node's check state equal to
 * its record's IsSelected. Every node is created as a ComponentTreeListNode, whose CheckState
 * setter writes IsSelected, and the checkbox is drawn from IsSelected. A click on an enabled
 * record goes through UpdateNode: BeforeCheckNode may refuse the change, and AfterCheckNode then
 * checks all ancestors of a newly checked node. Unchecking a node makes NodeChanged uncheck its
 * whole subtree, and NodesReloaded reruns that for each root after a reload. Each of these
 * cascades is wrapped in UpdateStarted and UpdateEnded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Grids.CustomTreeList;
using Garvanex.Controls.Helpers;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Garvanex.Controls.Controls {
  public partial class GarvanexComponentTree : XtraUserControl {
    public GarvanexComponentTree() {
      InitializeComponent();

      Ui.ApplyUiStyle(_treeView, Ui.ControlStyles.ComponentListTreeStyle);

      SetTreeListViewBackColor(Appearance.BackColor);

      _treeView.Click += _treeView_Click;
      Appearance.PaintChanged += Appearance_PaintChanged;
      _treeView.CreateCustomNode += _treeView_CreateCustomNode;
      _treeView.CustomDrawNodeCheckBox += _treeView_CustomDrawNodeCheckBox;
      _treeView.AfterCheckNode += _treeView_AfterCheckNode;
      _treeView.NodesReloaded += _treeView_NodesReloaded;
      _treeView.BeforeCheckNode += _treeView_BeforeCheckNode;
      _treeView.NodeChanged += _treeView_NodeChanged;

      _treeView.ShowCheckboxInHeader = true;

      _treeView.OptionsView.ShowButtons = true;
      _treeView.OptionsView.ShowIndicator = false;
      _treeView.OptionsView.ShowRoot = true;

      _treeView.Padding = new Padding(5);

      _treeView.AutoRestoreNodesData = true;
      // Recursive checking set in the designer is turned off here, so UpdateNode sets only the
      // clicked node and the parent and child cascades come from the handlers of this class.
      _treeView.OptionsBehavior.AllowRecursiveNodeChecking = false;
      // Root records are those whose ParentId equals 0.
      _treeView.RootValue = 0;
      _treeView.UseColors = false;
    }

    public GarvanexTreeList2 GarvanexTreeList {
      get { return _treeView; }
    }

    public object DataSource {
      get { return _treeView.DataSource; }
      set {
        // Assigning the same source again is skipped, so the tree is not rebound for nothing.
        if (Equals(_treeView.DataSource, value)) {
          return;
        }
        _treeView.DataSource = value;
      }
    }

    /// <summary>
    /// UpdateStarted and UpdateEnded wrap each check-state cascade below, and UpdateEnded is raised
    /// from finally blocks, so it still follows UpdateStarted when a cascade throws.
    /// </summary>
    public event EventHandler UpdateEnded;

    public event EventHandler UpdateStarted;

    protected virtual void OnUpdateEnded() {
      var handler = UpdateEnded;
      if (handler != null) {
        handler(this, EventArgs.Empty);
      }
    }

    protected virtual void OnUpdateStarted() {
      var handler = UpdateStarted;
      if (handler != null) {
        handler(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// A newly checked node pulls every ancestor to checked; for A &gt; B &gt; C, checking C checks
    /// B and then A. BeginUpdate and EndUpdate let the tree repaint once for the whole chain.
    /// </summary>
    private void _treeView_AfterCheckNode(object sender, NodeEventArgs e) {
      OnUpdateStarted();
      try {
        var node = e.Node as ComponentTreeListNode;
        if (node == null) {
          return;
        }
        _treeView.BeginUpdate();
        try {
          if (e.Node.Checked) {
            CheckParents(e.Node);
          }
        }
        finally {
          _treeView.EndUpdate();
        }
      }
      finally {
        OnUpdateEnded();
      }
    }

    /// <summary>
    /// Refuses the change for disabled records and for any node whose parent is unchecked, so a
    /// child cannot be toggled either way while its parent is off, and root nodes are limited only
    /// by IsEnabled.
    /// </summary>
    private void _treeView_BeforeCheckNode(object sender, CheckNodeEventArgs e) {
      var node = e as NodeEventArgs;

      var componentTreeListNode = node.Node as ComponentTreeListNode;
      if (componentTreeListNode == null) {
        return;
      }

      if (!componentTreeListNode.ComponentItem.IsEnabled) {
        e.CanCheck = false;
        return;
      }

      if (componentTreeListNode.ParentNode != null) {
        if (!componentTreeListNode.ParentNode.Checked) {
          e.CanCheck = false;
        }
      }
    }

    /// <summary>
    /// Every node is built as a ComponentTreeListNode that carries its record and starts collapsed.
    /// </summary>
    private void _treeView_CreateCustomNode(object sender, CreateCustomNodeEventArgs e) {
      e.Node = new ComponentTreeListNode(e.NodeID, e.Owner) {Expanded = false};
    }

    private void _treeView_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e) {
      var node = e.Node as ComponentTreeListNode;
      if (node == null) {
        return;
      }

      // The box is drawn from IsSelected rather than from the node's own state, and disabled
      // records are drawn disabled.
      var args = (CheckObjectInfoArgs)e.ObjectArgs;
      args.CheckState = node.ComponentItem.IsSelected ? CheckState.Checked : CheckState.Unchecked;

      if (!node.ComponentItem.IsEnabled) {
        args.State = ObjectState.Disabled;
      }
    }

    private void _treeView_NodeChanged(object sender, NodeChangedEventArgs e) {
      // Changes made while IsDataReset is set are ignored.
      if (_treeView.IsDataReset) {
        return;
      }

      var node = e.Node as ComponentTreeListNode;
      if (node == null) {
        return;
      }

      if (e.ChangeType != NodeChangeTypeEnum.CheckedState) {
        return;
      }
      // Only unchecks cascade, and the descendants are cleared deepest first: for A > B > C,
      // unchecking A clears C and then B.
      if (node.Checked) {
        return;
      }

      try {
        OnUpdateStarted();

        DoDownUp(node.Nodes, x => {
          var componentNode = x as ComponentTreeListNode;
          if (componentNode == null) {
            return;
          }
          componentNode.CheckState = CheckState.Unchecked;
        });
      }
      finally {
        OnUpdateEnded();
      }
    }

    private void _treeView_NodesReloaded(object sender, EventArgs e) {
      if (_treeView.IsDataReset) {
        return;
      }

      try {
        OnUpdateStarted();

        // Only root-level nodes are walked, and NodeChanged clears the subtree under each
        // unchecked root. A node that is not a ComponentTreeListNode arrives as null and is
        // skipped there.
        foreach (var node in _treeView.Nodes) {
          var componentNode = node as ComponentTreeListNode;

          _treeView_NodeChanged(_treeView, new NodeChangedEventArgs(componentNode, NodeChangeTypeEnum.CheckedState));
        }
      }
      finally {
        OnUpdateEnded();
      }
    }

    private void Appearance_PaintChanged(object sender, EventArgs e) {
      SetTreeListViewBackColor(Appearance.BackColor);
    }

    /// <summary>
    /// Walks from the node itself up to the root and sets Checked on each node along the way.
    /// </summary>
    private void CheckParents(TreeListNode node) {
      while (node != null) {
        node.Checked = true;
        node = node.ParentNode;
      }
    }

    private bool Condition(TreeListNodes nodes, Func<TreeListNode, bool> predicate) {
      foreach (TreeListNode node in nodes) {
        if (!predicate(node)) {
          return false;
        }
        if (!Condition(node.Nodes, predicate)) {
          return false;
        }
      }
      return true;
    }

    private void _treeView_Click(object sender, EventArgs e) {
      var tree = (TreeList) sender;
      // The current mouse position is converted to tree coordinates to find what was clicked.
      var info = tree.CalcHitInfo(tree.PointToClient(MousePosition));

      if (info == null) {
        return;
      }

      // Only hits of type StateImage can toggle a node.
      if (info.HitInfoType != HitInfoType.StateImage) {
        return;
      }

      var item = (ComponentGridItem)GarvanexTreeList.GetDataRecordByNode(info.Node);

      if (!item.IsEnabled) {
        return;
      }

      UpdateNode(info.Node);
    }

    /// <summary>
    /// Post-order walk: the children of each node are handled before the node, at every depth.
    /// </summary>
    private void DoDownUp(TreeListNodes nodes, Action<TreeListNode> action) {
      foreach (TreeListNode node in nodes) {
        DoDownUp(node.Nodes, action);
        action(node);
      }
    }

    private void DoUpDown(TreeListNodes nodes, Action<TreeListNode> action) {
      foreach (TreeListNode node in nodes) {
        action(node);
        DoUpDown(node.Nodes, action);
      }
    }

    /// <summary>
    /// Gives the click cycle. Unchecked goes to Indeterminate when that state is allowed and to
    /// Checked otherwise, Checked goes to Unchecked, and Indeterminate goes to Checked; any other
    /// value throws.
    /// </summary>
    private CheckState GetNextCheckState(CheckState checkState, bool allowIndeterminate) {
      switch (checkState) {
        case CheckState.Unchecked:
          return allowIndeterminate ? CheckState.Indeterminate : CheckState.Checked;
        case CheckState.Checked:
          return CheckState.Unchecked;
        case CheckState.Indeterminate:
          return CheckState.Checked;
      }
      throw new ArgumentOutOfRangeException("checkState", checkState, null);
    }

    /// <summary>
    /// The control background, the empty area and the rows all take the given color, so the tree
    /// matches the host's Appearance.BackColor.
    /// </summary>
    private void SetTreeListViewBackColor(Color color) {
      GarvanexTreeList.BackColor = color;
      GarvanexTreeList.Appearance.Empty.BackColor = color;
      GarvanexTreeList.Appearance.Row.BackColor = color;
    }

    private void UpdateNode(TreeListNode node) {
      // The proposed next state is offered to the BeforeCheckNode handlers; if they allow it,
      // args.State is applied rather than the proposed value.
      var args = _treeView.RaiseBeforeCheckNode(node, node.CheckState, GetNextCheckState(node.CheckState, _treeView.OptionsBehavior.AllowIndeterminateCheckState));
      var canCheck = args.CanCheck;

      if (!canCheck) {
        return;
      }

      // AllowRecursiveNodeChecking is false from the constructor, so only this node is set here,
      // and the AfterCheckNode raised next checks its ancestors.
      _treeView.SetNodeCheckState(node, args.State, _treeView.OptionsBehavior.AllowRecursiveNodeChecking);
      _treeView.RaiseAfterCheckNode(node);
    }

    private void UpdateNodes(IEnumerable<TreeListNode> nodes, bool isChecked) {
      foreach (var node in nodes) {
        node.Checked = isChecked;
        UpdateNodes(node.Nodes, isChecked);
      }
    }

    /// <summary>
    /// Node bound to one ComponentGridItem whose CheckState and the record's IsSelected are kept
    /// equal.
    /// </summary>
    private sealed class ComponentTreeListNode : TreeListNode {
      private readonly ComponentGridItem _componentItem;

      public ComponentTreeListNode(int id, TreeListNodes owner)
        : base(id, owner) {
        // _componentItem has to be assigned before CheckState, because the CheckState setter reads
        // it.
        _componentItem = (ComponentGridItem)owner.TreeList.GetDataRecordByNode(this);
        CheckState = _componentItem.IsSelected ? CheckState.Checked : CheckState.Unchecked;
      }

      public override CheckState CheckState {
        get { return base.CheckState; }
        set {
          // Only two states exist here: Indeterminate is stored as Checked.
          if (value == CheckState.Indeterminate) {
            value = CheckState.Checked;
          }
          // Returns early only when both the node state and IsSelected already match, so a record
          // changed elsewhere is still brought back in line.
          if (CheckState == value && _componentItem.IsSelected == (value == CheckState.Checked)) {
            return;
          }
          base.CheckState = value;
          _componentItem.IsSelected = base.CheckState == CheckState.Checked;
        }
      }

      public ComponentGridItem ComponentItem {
        get { return _componentItem; }
      }
    }
  }
}
