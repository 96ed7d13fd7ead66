/*
 * Extends the DevExpress TreeList with defaults for a read-only Id/ParentId tree, row highlight
 * colors, hot tracking, an optional tri-state checkbox in the first column header, and focus
 * handling that holds across data resets and keyboard navigation. Mouse events drive hot tracking,
 * header checkbox clicks and single-select focusing. Custom-draw and cell-style events all go
 * through GetNodeColor, so selection, focus and hot-track colors stay consistent. The header
 * checkbox state lives in _checkEditState; it is recomputed from the nodes, or by
 * HeaderCheckboxState subscribers, and drawn inside ViewInfo.CheckRect. OnReset blocks
 * FocusedRowIndex writes while the base rebuilds nodes, then restores scroll and focus.
 * BeginUpdate and EndUpdate remember the focused node across an update block and raise
 * FocusedNodeChanged once if it changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;

namespace Garvanex.Controls.Grids.CustomTreeList
{
	[ToolboxItem(true)]
	public class GarvanexTreeList2 : TreeList
	{
		#region Class Members

		/// <summary>
		/// Snapshot of scroll and focus, taken by GetPositionData and read back by OnReset.
		/// </summary>
		private class PositionData
		{
			public int FocusedRowIndex;
			public int Position;
			public int TopVisibleNodeIndex;

			public PositionData()
			{
			}
		}

		#region Constants

		/// <summary>
		/// Resolved once per type: the non-public, parameterless TreeList.ClearInternalSettings
		/// instance method, which OnReset invokes by reflection before the base reset.
		/// </summary>
		private static readonly MethodInfo ClearInternalSettingsMethodInfo =
			typeof(TreeList)
				.GetMethod("ClearInternalSettings", BindingFlags.NonPublic | BindingFlags.Instance, null,
					new Type[]
					{
					}, new ParameterModifier[]
					{
					});

		#endregion

		#region Delegates

		public class NodeCreatedEventArgs : EventArgs
		{
			#region Constructors, Destructors, Finalizers

			public NodeCreatedEventArgs(TreeListNode node)
			{
				Node = node;
			}

			#endregion

			#region Properties

			public TreeListNode Node { get; private set; }

			#endregion
		}

		/// <summary>
		/// Carries the header checkbox state both ways: subscribers can replace CheckState, and
		/// setting Handled stops the control's own default behavior.
		/// </summary>
		public class HeaderCheckboxEventArgs : EventArgs
		{
			#region Constructors, Destructors, Finalizers
			
			public HeaderCheckboxEventArgs(CheckState checkState)
			{
				CheckState = checkState;
			}

			#endregion

			#region Properties

			public CheckState CheckState { get; set; }
			public bool Handled { get; set; }

			#endregion
		}

		/// <summary>
		/// Lets BeforeRestoreNodesData subscribers take over restoring node data; when Handled is
		/// set, the base restore is skipped.
		/// </summary>
		public class RestoreNodesDataEventArgs : EventArgs
		{
			#region Constructors, Destructors, Finalizers

			public RestoreNodesDataEventArgs(Hashtable nodesData)
			{
				NodesData = nodesData;
			}

			#endregion

			#region Properties

			public bool Handled { get; set; }
			public Hashtable NodesData { get; private set; }

			#endregion
		}

		#endregion
		
		#region Fields

		private bool _alignCheckBoxWithRoot;
		private bool _allowRowClickToSelect;
		
		private RepositoryItemCheckEdit _checkEdit;
		/// <summary>
		/// Last known header checkbox state; the header painter reads it and UpdateHeaderCheckEdit
		/// compares against it.
		/// </summary>
		private CheckState _checkEditState;
		
		private Color _hotTrackBackColor;
		/// <summary>
		/// Node under the mouse; null when the pointer is not over a cell, expand button or indent.
		/// </summary>
		private TreeListNode _hotTrackRow;
		
		private bool _isHotTrackEnabled;
		
		private PositionData _position;
		private bool _showCheckboxInHeader;

		/// <summary>
		/// True only while OnKeyDown runs; the FocusedRowIndex setter uses it to switch to its
		/// focusable-node search.
		/// </summary>
		protected bool IsKeyDown;

		#endregion

		public GarvanexTreeList2()
		{
			// DefaultUi sets the remaining defaults, and MultiSelect is forced off after it.
			// GetNodeColor and the MouseDown focusing both depend on single selection.
			UseColors = true;
			UseSmartPositionRestore = true;
			AutoRestoreNodesData = true;
			DefaultUi();
			OptionsSelection.MultiSelect = false;
			Appearance.PaintChanged += Appearance_PaintChanged;
			BackColorChanged += GarvanexTreeList2_BackColorChanged;
			MouseLeave += GarvanexTreeList2_MouseLeave;
			MouseMove += GarvanexTreeList2_MouseMove;
			MouseWheel += GarvanexTreeList2_MouseWheel;
			NodeCellStyle += GarvanexTreeList2_NodeCellStyle;
			CustomDrawNodeIndent += GarvanexTreeList2_CustomDrawNodeIndent;
			CustomDrawNodeCheckBox += GarvanexTreeList2_CustomDrawNodeCheckBox;
			CustomDrawNodeImages += GarvanexTreeList2_CustomDrawNodeImages;
			CustomDrawNodePreview += GarvanexTreeList2_CustomDrawNodePreview;
			MouseUp += GarvanexTreeList2_MouseUp;
			MouseDown += GarvanexTreeList2_MouseDown;
			// NodeChanged keeps the header checkbox in sync whenever a node's check state changes.
			NodeChanged += GarvanexTreeList2_NodeChanged;
		}

		#region Public Events

		[UsedImplicitly]
		public event EventHandler<RestoreNodesDataEventArgs> BeforeRestoreNodesData;

		public event EventHandler<HeaderCheckboxEventArgs> HeaderCheckboxClicked;
		public event EventHandler<HeaderCheckboxEventArgs> HeaderCheckboxState;

		public event EventHandler<NodeCreatedEventArgs> NodeCreated;

		#endregion

		/// <summary>
		/// Public wrapper over the protected base call, so code outside the subclass can fire
		/// AfterCheckNode; UpdateNode uses it after writing a state.
		/// </summary>
		public void RaiseAfterCheckNode(TreeListNode node)
		{
			base.RaiseAfterCheckNode(node);
		}

		/// <summary>
		/// Raises BeforeCheckNode and returns its args; UpdateNode reads CanCheck from them to let
		/// subscribers veto a change.
		/// </summary>
		public CheckNodeEventArgs RaiseBeforeCheckNode(TreeListNode node, CheckState prevState, CheckState state)
		{
			return base.RaiseBeforeCheckNode(node, prevState, state);
		}

		/// <summary>
		/// Decides which keys an outside caller may forward through PerformKeyDown: paging and the
		/// up/down arrows always, Space only with Ctrl held.
		/// </summary>
		public virtual bool CanPerformKeyDown(KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Up:
				case Keys.Down:
					return true;
				case Keys.Space:
					return e.Control;
				default:
					return false;
			}
		}

		/// <summary>
		/// Goes through the overridden OnKeyDown, so forwarded keys get the same IsKeyDown focus
		/// search as real key presses.
		/// </summary>
		public void PerformKeyDown(KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		protected override TreeListColumnCollection CreateColumns()
		{
			return new GarvanexTreeListColumnCollection(this);
		}

		/// <summary>
		/// NodeCreated fires right after the base builds each node, before the node is returned to
		/// the tree.
		/// </summary>
		protected override TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag)
		{
			var node = base.CreateNode(nodeID, owner, tag);

			OnNodeCreated(new NodeCreatedEventArgs(node));

			return node;
		}

		/// <summary>
		/// Replaced view info that supplies CheckRect, the header checkbox bounds used by drawing
		/// and by MouseUp.
		/// </summary>
		protected override TreeListViewInfo CreateViewInfo()
		{
			return new GarvanexTreeListViewInfo(this);
		}

		/// <summary>
		/// Paints a standalone check editor: it builds view info and a painter from the repository
		/// item, maps the state through GetEditValue, lays it out in r, and draws through a
		/// temporary GraphicsCache that is disposed afterwards.
		/// </summary>
		protected void DrawCheckBox(Graphics g, RepositoryItemCheckEdit edit, Rectangle r, CheckState checkState)
		{
			var cvi = (CheckEditViewInfo)edit.CreateViewInfo();
			var painter = (CheckEditPainter)edit.CreatePainter();
			cvi.EditValue = GetEditValue(checkState);
			cvi.Bounds = r;
			cvi.CalcViewInfo(g);
			var info = new ControlGraphicsInfoArgs(cvi, new GraphicsCache(g), r);
			painter.Draw(info);
			info.Cache.Dispose();
		}

		/// <summary>
		/// Subscribers get first say through HeaderCheckboxState; otherwise the state is derived
		/// from all nodes, and a tree with no nodes gives Indeterminate.
		/// </summary>
		protected virtual CheckState GetHeaderCheckState()
		{
			var args = new HeaderCheckboxEventArgs(CheckState.Indeterminate);

			OnHeaderCheckboxState(args);

			if (!args.Handled)
			{
				args.CheckState = GetCommonState(Nodes) ?? CheckState.Indeterminate;
			}

			return args.CheckState;
		}

		protected virtual void OnBeforeRestoreNodesData(RestoreNodesDataEventArgs e)
		{
			var handler = BeforeRestoreNodesData;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnHeaderCheckBoxClicked(HeaderCheckboxEventArgs e)
		{
			var handler = HeaderCheckboxClicked;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnHeaderCheckboxState(HeaderCheckboxEventArgs e)
		{
			var handler = HeaderCheckboxState;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnNodeCreated(NodeCreatedEventArgs e)
		{
			var handler = NodeCreated;
			if (handler != null)
				handler(this, e);
		}
		#region Class Members

		#region Fields

		private bool _isEndUpdate;

		private TreeListNode _focusedNode;

		#endregion

		#region Protected Methods

		/// <summary>
		/// Only the outermost BeginUpdate records the focused node. Calls made while EndUpdate is
		/// running are ignored, so a handler that reopens an update cannot overwrite the node that
		/// is still being compared.
		/// </summary>
		public override void BeginUpdate()
		{
			if (!IsLockUpdate)
			{
				if (!_isEndUpdate)
				{
					_focusedNode = FocusedNode;
				}
			}

			base.BeginUpdate();
		}

		/// <summary>
		/// _isEndUpdate stays set for the whole call, including the FocusedNodeChanged handlers,
		/// and the finally block clears it even if they throw.
		/// </summary>
		public override void EndUpdate()
		{
			_isEndUpdate = true;
			try
			{
				base.EndUpdate();
				if (!IsLockUpdate)
				{
					// FocusedRowIndex of -1 means nothing is focused, so null is compared instead
					// of whatever FocusedNode holds.
					var focusedNode = FocusedRowIndex != -1 ? FocusedNode : null;
					if (focusedNode != _focusedNode)
					{
						// обновляем данные только когда лок дата апдате сброшен
						RaiseFocusedNodeChanged(_focusedNode, focusedNode);
						_focusedNode = focusedNode;
					}
				}
			}
			finally
			{
				_isEndUpdate = false;
			}
		}

		public override int SetFocusedNode(TreeListNode node)
		{
			return base.SetFocusedNode(node);
		}

		#endregion

		/// <summary>
		/// When true, every data source assignment and every non-empty reset ends by expanding all
		/// nodes and reapplying the filter.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoExpand { get; set; }

		/// <summary>
		/// Runs the whole rebuild inside one update block, so focus changes surface as a single
		/// FocusedNodeChanged in EndUpdate.
		/// </summary>
		protected override void OnReset()
		{
			BeginUpdate();
			try
			{
				// While this is set, the FocusedRowIndex setter ignores writes, so the base reset
				// cannot move focus partway through.
				IsDataReset = true;

				// Captured before internal settings are cleared; it is the fallback when no
				// snapshot from a list Reset event exists.
				var savedPosition = GetPositionData();

				ClearInternalSettingsMethodInfo.Invoke(this, null);

				base.OnReset();

				IsDataReset = false;

				// ReSharper disable InvokeAsExtensionMethod
				RaiseNodesReloaded();
				// ReSharper restore InvokeAsExtensionMethod

				if (RowCount <= 0)
				{
						// With no rows there is nothing to position. EndUpdate still runs in
						// finally, but AutoExpand is skipped.
						return;
				}

				// The view info must be current before TopVisibleNodeIndex and FocusedRowIndex are
				// set, because both depend on the laid-out rows.
				if (!ViewInfo.IsValid)
				{
					ViewInfo.CalcViewInfo();
				}

				// Prefers the snapshot taken in DataSource_ListChanged when the bound list raised
				// Reset, because by the time OnReset runs the control's own position may already
				// reflect the new data.
				if (UseSmartPositionRestore && _position != null)
				{
					TopVisibleNodeIndex = _position.TopVisibleNodeIndex;
					FocusedRowIndex = _position.FocusedRowIndex;
				}
				else
				{
					TopVisibleNodeIndex = savedPosition.TopVisibleNodeIndex;
					FocusedRowIndex = savedPosition.FocusedRowIndex;
				}

				CheckIncreaseVisibleRows();
			}
			finally
			{
				  EndUpdate();
			}

			// Runs after EndUpdate, so expanding and filtering are not batched into the reset's
			// update block.
			if (AutoExpand)
			{
				  ExpandAll();
				  FilterNodes();
			}
		
		}

		/// <summary>
		/// AutoRestoreNodesData set to false turns node-data restoring off completely, and
		/// subscribers are not even asked.
		/// </summary>
		protected override void RestoreNodesData(Hashtable nodesData)
		{
			if (!AutoRestoreNodesData)
			{
				return;
			}
			var e = new RestoreNodesDataEventArgs(nodesData);

			OnBeforeRestoreNodesData(e);
			if (e.Handled)
			{
				return;
			}
			base.RestoreNodesData(nodesData);
		}
		#endregion

		internal FilterMode GetActualTreeListFilterMode()
		{
			return base.GetActualTreeListFilterMode();
		}

		/// <summary>
		/// Re-applies the current BackColor so the Empty and Row appearances follow it after any
		/// appearance paint change.
		/// </summary>
		private void Appearance_PaintChanged(object sender, EventArgs e)
		{
			SetTreeListViewBackColor(BackColor);
		}

		private void GarvanexTreeList2_BackColorChanged(object sender, EventArgs e)
		{
			Appearance.Empty.BackColor = BackColor;
			Appearance.Row.BackColor = BackColor;
		}

		/// <summary>
		/// Fills the checkbox area with the row's highlight color so it matches the row cells. With
		/// colors off, or no highlight, default drawing is left alone.
		/// </summary>
		private void GarvanexTreeList2_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
		{
			if (!UseColors)
			{
				return;
			}

			var nodeColor = GetNodeColor(e.Node);
			if (nodeColor.IsEmpty)
			{
				return;
			}

			e.Graphics.FillRectangle(e.Cache.GetSolidBrush(nodeColor), e.Bounds);
		}

		private void GarvanexTreeList2_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
		{
			if (!UseColors)
			{
				return;
			}

			var nodeColor = GetNodeColor(e.Node);
			if (nodeColor.IsEmpty)
			{
				return;
			}
			e.Graphics.FillRectangle(e.Cache.GetSolidBrush(nodeColor), e.Bounds);
		}

		/// <summary>
		/// The indent area uses the same color rule as cells; the args appearance is changed, but
		/// the drawing is not handled here.
		/// </summary>
		private void GarvanexTreeList2_CustomDrawNodeIndent(object sender, CustomDrawNodeIndentEventArgs e)
		{
			UpdateAppearance(e.Node, e.Appearance);
		}

		private void GarvanexTreeList2_MouseDown(object sender, MouseEventArgs e)
		{
			// Uses the current cursor position rather than e.Location; both are converted to
			// client coordinates.
			var hinfo = CalcHitInfo(PointToClient(MousePosition));

			// Focus is moved by hand only in single-select mode and only when a node was hit.
			if (!OptionsSelection.MultiSelect && hinfo.Node != null)
			{
				BeginUpdate();
				try
				{
					var topVisibleNodeIndex = TopVisibleNodeIndex;
					FocusedRowIndex = GetVisibleIndexByNode(hinfo.Node);
					TopVisibleNodeIndex = topVisibleNodeIndex; // Пытаемся сохранить скролл вверху после выбора ноды
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		private void GarvanexTreeList2_MouseLeave(object sender, EventArgs e)
		{
			HotTrackRowHandle = null;
		}

		/// <summary>
		/// Hot tracking covers the cell, the expand button and the indent of a row; any other hit
		/// clears it. The setter skips refreshing when nothing changed.
		/// </summary>
		private void GarvanexTreeList2_MouseMove(object sender, MouseEventArgs e)
		{
			var hi = ((TreeList)sender).CalcHitInfo(new Point(e.X, e.Y));
			HotTrackRowHandle = hi.HitInfoType == HitInfoType.Cell || hi.HitInfoType == HitInfoType.ExpandButton ||
				hi.HitInfoType == HitInfoType.Indent ? hi.Node : null;
		}

		/// <summary>
		/// A release anywhere inside the header checkbox bounds counts as a header click; the press
		/// position is not checked.
		/// </summary>
		private void GarvanexTreeList2_MouseUp(object sender, MouseEventArgs e)
		{
			if (!ViewInfo.CheckRect.Contains(e.Location))
			{
				return;
			}
			ProcessHeaderCheckClick();
		}

		private void GarvanexTreeList2_MouseWheel(object sender, MouseEventArgs e)
		{
			var hi = ((TreeList)sender).CalcHitInfo(new Point(e.X, e.Y));
			HotTrackRowHandle = hi.HitInfoType == HitInfoType.Cell || hi.HitInfoType == HitInfoType.ExpandButton ||
				hi.HitInfoType == HitInfoType.Indent ? hi.Node : null;
		}

		private void GarvanexTreeList2_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
		{
			UpdateAppearance(e.Node, e.Appearance);
		}

		/// <summary>
		/// Repaints only when the header checkbox state actually changed, which also covers the
		/// case where the header checkbox is hidden.
		/// </summary>
		private void GarvanexTreeList2_NodeChanged(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
		{
			if (UpdateHeaderCheckEdit())
			{
				Invalidate();
			}
		}

		/// <summary>
		/// Passes updateEmpty, so a preview row that is not highlighted gets an explicit empty back
		/// color instead of keeping its current appearance.
		/// </summary>
		private void GarvanexTreeList2_CustomDrawNodePreview(object sender, CustomDrawNodePreviewEventArgs e)
		{
			UpdateAppearance(e.Node, e.Appearance, true);
		}

		/// <summary>
		/// Attached only while AllowRowClickToSelect is true. A click on a cell moves that node to
		/// its next check state, recursively when recursive checking is allowed.
		/// </summary>
		private void GarvanexTreeList2_Click(object sender, EventArgs e)
		{
			var tl = (TreeList)sender;
			var hinfo = tl.CalcHitInfo(tl.PointToClient(MousePosition));
			if (hinfo != null)
			{
				if (hinfo.HitInfoType == HitInfoType.Cell)
				{
					SetNodeCheckState(hinfo.Node, GetNextCheckState(hinfo.Node.CheckState, OptionsBehavior.AllowIndeterminateCheckState), OptionsBehavior.AllowRecursiveNodeChecking);
				}
			}
		}

		/// <summary>
		/// Depth-first: a node whose subtree has a common state different from its own makes the
		/// result Indeterminate. Otherwise every node must share one state. Example: two childless
		/// Checked nodes give Checked; Checked plus Unchecked gives Indeterminate. An empty
		/// collection gives null.
		/// </summary>
		public static CheckState? GetCommonState(IEnumerable<TreeListNode> nodes)
		{
			CheckState? lastState = null;

			foreach (TreeListNode node in nodes)
			{
				var childrenState = GetCommonState(node.Nodes);

				if (childrenState != null && node.CheckState != childrenState)
				{
					return CheckState.Indeterminate;
				}
				if (!lastState.HasValue)
				{
					lastState = node.CheckState;
					continue;
				}
				if (lastState != node.CheckState)
				{
					return CheckState.Indeterminate;
				}
			}
			return lastState;
		}

		/// <summary>
		/// Check editors represent tri-state as bool?: Checked maps to true, Unchecked to false,
		/// Indeterminate to null.
		/// </summary>
		private bool? GetEditValue(CheckState checkState)
		{
			switch (checkState)
			{
				case CheckState.Unchecked:
					return false;
				case CheckState.Checked:
					return true;
				case CheckState.Indeterminate:
					return null;
				default:
					throw new ArgumentOutOfRangeException("checkState", checkState, null);
			}
		}

		/// <summary>
		/// Cycle order: with indeterminate allowed, Unchecked to Indeterminate to Checked to
		/// Unchecked; without it, Unchecked and Checked simply toggle.
		/// </summary>
		private CheckState GetNextCheckState(CheckState checkState, bool allowIndeterminate)
		{
			switch (checkState)
			{
				case CheckState.Unchecked:
					return allowIndeterminate ? CheckState.Indeterminate : CheckState.Checked;

				case CheckState.Checked:
					return CheckState.Unchecked;
				case CheckState.Indeterminate:
					return CheckState.Checked;
			}

			throw new ArgumentOutOfRangeException("checkState", checkState, null);
		}

		#endregion

		#region Public Properties

		[DefaultValue(true)]
		public bool UseColors { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Builds the color in layers. Selection, or focus in single-select mode, gives
		/// SelectedRow.BackColor. Then focus, or else hot tracking, either supplies the color or is
		/// blended into it at 0.3 with brightness changed by -0.05. An empty result means no
		/// highlight.
		/// </summary>
		public Color GetNodeColor(TreeListNode node)
		{
			var result = Color.Empty;

			if (node.Selected || !OptionsSelection.MultiSelect && node.Focused)
			{
				result = result.IsEmpty ? Appearance.SelectedRow.BackColor : ColorTools.ChangeColorBrightness(ColorTools.Blend(result, Appearance.SelectedRow.BackColor, 0.3F), -0.05F);
			}

			if (node.Focused && OptionsSelection.EnableAppearanceFocusedRow)
			{
				result = result.IsEmpty ? Appearance.FocusedRow.BackColor : ColorTools.ChangeColorBrightness(ColorTools.Blend(result, Appearance.FocusedRow.BackColor, 0.3F), -0.05F);
			}
			else if (IsDataRowHotTracked(node))
			{
				result = result.IsEmpty ? HotTrackBackColor : ColorTools.ChangeColorBrightness(ColorTools.Blend(result, HotTrackBackColor, 0.3F), -0.05F);
			}

			if (!result.IsEmpty)
			{
				// Alpha is stripped so the highlight paints opaque over the transparent default
				// background.
				result = ColorTools.RemoveAlpha(result);
			}

			return result;
		}
		
		#region Position data

		private PositionData GetPositionData()
		{
			return new PositionData
			{
				Position = Position,
				TopVisibleNodeIndex = TopVisibleNodeIndex,
				FocusedRowIndex = FocusedRowIndex
			};
		}

		/// <summary>
		/// Only Reset notifications matter: they save position at the time the list was replaced,
		/// and OnReset restores it when UseSmartPositionRestore is on.
		/// </summary>
		private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.Reset)
			{
				_position = GetPositionData();
			}
		}

		#endregion

		/// <summary>
		/// Subscribers may override the state or handle the click. Otherwise an Unchecked or
		/// Indeterminate header checks every node, and a Checked header unchecks them all. The
		/// finally block recomputes the header state even when a subscriber handled the click.
		/// </summary>
		private void ProcessHeaderCheckClick()
		{
			BeginUpdate();
			NodeChanged += GarvanexTreeList2_NodeChanged;
			try
			{
				var args = new HeaderCheckboxEventArgs(_checkEditState);

				OnHeaderCheckBoxClicked(args);

				_checkEditState = args.CheckState;

				if (args.Handled)
				{
					return;
				}

				switch (args.CheckState)
				{
					case CheckState.Unchecked:
					case CheckState.Indeterminate:
						NodesIterator.DoLocalOperation(x => x.CheckAll(), Nodes);
						break;
					case CheckState.Checked:
						NodesIterator.DoLocalOperation(x => x.UncheckAll(), Nodes);
						break;
				}
			}
			finally
			{
				UpdateHeaderCheckEdit();
				NodeChanged -= GarvanexTreeList2_NodeChanged;
				EndUpdate();
			}
		}

		private void SetTreeListViewBackColor(Color color)
		{
			BackColor = color;
			Appearance.Empty.BackColor = color;
			Appearance.Row.BackColor = color;
		}

		/// <summary>
		/// Draws only on the first visible column, and only when the view info has a checkbox
		/// rectangle; it paints the header itself and then the checkbox over it.
		/// </summary>
		private void GarvanexTreeList2_CustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
		{
			if (ViewInfo.CheckRect.IsEmpty)
			{
				return;
			}

			if (e.Column == null || e.Column.VisibleIndex != 0)
			{
				return;
			}

			var info = (ColumnInfo)e.ObjectArgs;

			// Keeps the caption 3 pixels right of the checkbox. Example: CheckRect.Right 20 and
			// caption Left 10 with Width 100 give X 23 and Width 87.
			if (info.CaptionRect.Left < ViewInfo.CheckRect.Right + 3)
			{
				var rectangle = info.CaptionRect;

				rectangle.X = ViewInfo.CheckRect.Right + 3;
				rectangle.Width -= rectangle.X - info.CaptionRect.X;

				info.CaptionRect = rectangle;
			}

			e.Painter.DrawObject(info);

			DrawCheckBox(e.Graphics, CheckEdit, ViewInfo.CheckRect, _checkEditState);

			e.Handled = true;
		}

		/// <summary>
		/// Leaves the appearance untouched when colors are off, or when there is no highlight and
		/// updateEmpty is false; otherwise forces UseBackColor so the color takes effect.
		/// </summary>
		private void UpdateAppearance(TreeListNode node, AppearanceObject appearance, bool updateEmpty = false)
		{
			if (!UseColors)
			{
				return;
			}

			var nodeColor = GetNodeColor(node);
			if (nodeColor.IsEmpty && !updateEmpty)
			{
				return;
			}

			appearance.BackColor = nodeColor;
			appearance.Options.UseBackColor = true;
		}

		/// <summary>
		/// Returns true only when the computed state differs from the stored one; callers use that
		/// to decide whether to invalidate.
		/// </summary>
		private bool UpdateHeaderCheckEdit()
		{
			if (!ShowCheckboxInHeader)
			{
				return false;
			}
			var newState = GetHeaderCheckState();
			if (_checkEditState == newState)
			{
				return false;
			}
			else
			{
				_checkEditState = newState;

				return true;
			}
		}

		/// <summary>
		/// A vetoed change stops everything. Otherwise recursive mode spreads the node's resulting
		/// state to its descendants and ancestors inside one update block.
		/// </summary>
		private bool UpdateNode(TreeListNode node, CheckState checkState, bool recursive)
		{
			if (!UpdateNode(node, checkState))
			{
				return false;
			}
			if (!recursive)
			{
				return true;
			}
			BeginUpdate();
			try
			{
				UpdateChildNodes(node, node.CheckState);
				UpdateParentNodes(node, node.CheckState);
				return true;
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// BeforeCheckNode subscribers can refuse through CanCheck; AfterCheckNode is raised only
		/// after the state has been written.
		/// </summary>
		private bool UpdateNode(TreeListNode node, CheckState checkState)
		{
			if (!RaiseBeforeCheckNode(node, node.CheckState, checkState).CanCheck)
			{
				return false;
			}

			node.CheckState = checkState;
			RaiseAfterCheckNode(node);
			return true;
		}

		/// <summary>
		/// Scans the parent's children against check; any mismatch makes the total Indeterminate.
		/// Example: siblings Checked and Unchecked with check Checked give Indeterminate. The walk
		/// stops at the root or at the first veto.
		/// </summary>
		private void UpdateParentNodes(TreeListNode node, CheckState check)
		{
			if (node.ParentNode == null)
			{
				return;
			}
			var hasDifferentState = false;
			for (var i = 0; i < node.ParentNode.Nodes.Count; i++)
			{
				CheckState state = node.ParentNode.Nodes[i].CheckState;
				if (!check.Equals(state))
				{
					hasDifferentState = true;
					break;
				}
			}

			var totalState = hasDifferentState ? CheckState.Indeterminate : check;

			if (!UpdateNode(node, totalState))
			{
				return;
			}
			UpdateParentNodes(node.ParentNode, check);
		}

		/// <summary>
		/// Applies check to each direct child; only a child whose update was vetoed has its own
		/// children visited with the same state.
		/// </summary>
		private void UpdateChildNodes(TreeListNode node, CheckState check)
		{
			for (var i = 0; i < node.Nodes.Count; i++)
			{
				if (UpdateNode(node.Nodes[i], check))
				{
					continue;
				}
				UpdateChildNodes(node.Nodes[i], check);
			}
		}

		#region Chaining methods

		public GarvanexTreeList2 AutoFit()
		{
			// Passes OptionsView.AutoWidth to BestFitColumns, so the best fit follows the current
			// auto-width mode.
			BestFitColumns( OptionsView.AutoWidth );
			return this;
		}

		public void Capitalize()
		{
			foreach (TreeListColumn column in Columns)
			{
				column.Caption = column.Caption.ToUpper();
			}
		}
		
		public GarvanexTreeList2 CapitalizeColumnCaptions()
		{
			Capitalize();
			return this;
		}
		
		public GarvanexTreeList2 ColumnAutoWidth(bool value = true)
		{
			OptionsView.AutoWidth = value;
			return this;
		}
		
		/// <summary>
		/// Rows are linked through Id and ParentId fields, and preview text comes from Preview. The
		/// grid is read-only, with no column moving, menus, filter panel, grid lines or indicator.
		/// </summary>
		public GarvanexTreeList2 DefaultUi()
		{
			KeyFieldName = "Id";
			ParentFieldName = "ParentId";
			PreviewFieldName = "Preview";
			OptionsBehavior.AllowCopyToClipboard = false;
			OptionsBehavior.AutoPopulateColumns = false;
			OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
			OptionsBehavior.Editable = false;
			OptionsBehavior.PopulateServiceColumns = true;
			OptionsBehavior.ReadOnly = true;
			OptionsCustomization.AllowBandMoving = false;
			OptionsCustomization.AllowBandResizing = true;
			OptionsCustomization.AllowColumnMoving = false;
			OptionsCustomization.AllowColumnResizing = true;
			OptionsCustomization.AllowQuickHideColumns = false;
			OptionsCustomization.ShowBandsInCustomizationForm = false;
			OptionsFilter.AllowFilterEditor = false;
			OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
			OptionsLayout.AddNewColumns = false;
			OptionsMenu.EnableColumnMenu = false;
			OptionsMenu.EnableFooterMenu = false;
			OptionsMenu.ShowAutoFilterRowItem = false;
			OptionsNavigation.AutoMoveRowFocus = true;
			OptionsNavigation.UseTabKey = true;
			OptionsSelection.EnableAppearanceFocusedCell = false;
			OptionsView.AllowGlyphSkinning = true;
			OptionsView.AllowHtmlDrawHeaders = true;
			OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
			OptionsView.ShowBandsMode = DefaultBoolean.False;
			OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			OptionsView.ShowHorzLines = false;
			OptionsView.ShowIndicator = false;
			OptionsView.ShowVertLines = false;
			OptionsSelection.EnableAppearanceFocusedRow = true;
			BackColor = Color.Transparent;
			Helpers.Ui.ApplyUiStyle( this, Helpers.Ui.ControlStyles.TreeStyle );
			return this;
		}
		
		public GarvanexTreeList2 MultiSelect()
		{
			OptionsSelection.MultiSelect = true;
			return this;
		}
		
		public GarvanexTreeList2 Readonly()
		{
			OptionsBehavior.Editable = false;
			OptionsBehavior.ReadOnly = true;
			return this;
		}
		
		public GarvanexTreeList2 SingleSelect()
		{
			OptionsSelection.MultiSelect = false;
			return this;
		}
		#endregion


		#region Properties

		[DefaultValue(false)]
		[Category("Behavior")]
		public bool AlignCheckBoxWithRoot
		{
			get
			{
				return _alignCheckBoxWithRoot;
			}
			set
			{
				if (!PropertyChangedNotifier.SetField(ref _alignCheckBoxWithRoot, value))
				{
					return;
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Changing the color repaints only the node that is hot-tracked right now, and only if hot
		/// tracking is enabled.
		/// </summary>
		[UsedImplicitly]
		[Category("Appearance")]
		public Color HotTrackBackColor
		{
			get
			{
				return _hotTrackBackColor;
			}
			set
			{
				_hotTrackBackColor = value;
				if (IsHotTrackEnabled)
				{
					RefreshNode(_hotTrackRow);
				}
			}
		}

		/// <summary>
		/// Ignored while hot tracking is off, so the field keeps its last value. Any real change
		/// refreshes the whole control, not only the two affected rows.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeListNode HotTrackRowHandle
		{
			get
			{
				return _hotTrackRow;
			}
			set
			{
				if (!IsHotTrackEnabled || _hotTrackRow == value)
				{
					return;
				}
				_hotTrackRow = value;
				Refresh();
			}
		}

		public bool IsDataReset
		{
			get;
			private set;
		}

		[UsedImplicitly]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool IsHotTrackEnabled
		{
			get
			{
				return _isHotTrackEnabled;
			}
			set
			{
			if (!PropertyChangedNotifier.SetField(ref _isHotTrackEnabled, value))
			{
				return;
			}
			Invalidate();
			}
		}

		/// <summary>
		/// The header-draw handler is detached before the flag changes and attached after, so
		/// switching on and off never leaves the handler subscribed twice.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(false)]
		public bool ShowCheckboxInHeader
		{
			get
			{
				return _showCheckboxInHeader;
			}
			set
			{
				if (_showCheckboxInHeader == value)
				{
					return;
				}

				if (_showCheckboxInHeader)
				{
					CustomDrawColumnHeader -= GarvanexTreeList2_CustomDrawColumnHeader;
				}

				_showCheckboxInHeader = value;

				if (_showCheckboxInHeader)
				{
					CustomDrawColumnHeader += GarvanexTreeList2_CustomDrawColumnHeader;
				}

				UpdateHeaderCheckEdit();
				Invalidate();
			}
		}

		[DefaultValue(true)]
		public bool UseSmartPositionRestore { get; set; }

		#endregion

		#region Avaliable just for GarvanexTreeListViewInfo

		/// <summary>
		/// Created on first use and kept; it serves only as the template for painting the header
		/// checkbox.
		/// </summary>
		internal RepositoryItemCheckEdit CheckEdit
		{
			get
			{
				return _checkEdit ?? (_checkEdit = new RepositoryItemCheckEdit());
			}
		}

		internal bool HasAllColumnsFixedRight
		{
			get
			{
				return base.HasAllColumnsFixedRight;
			}
		}

		/// <summary>
		/// Hides the base property. The cast holds because CreateViewInfo always returns
		/// GarvanexTreeListViewInfo.
		/// </summary>
		[Browsable(false)]
		internal new GarvanexTreeListViewInfo ViewInfo
		{
			get
			{
				return (GarvanexTreeListViewInfo)base.ViewInfo;
			}
		}

		#endregion

		#region Avaliable just for extension methods

		public bool IsDataRowHotTracked(TreeListNode rowHandle)
		{
			return IsHotTrackEnabled && HotTrackRowHandle == rowHandle;
		}
		
		/// <summary>
		/// Writes are dropped during OnReset. During key handling the base's pending focus
		/// candidate is cleared by reflection, and the target is moved to the nearest row that
		/// CanFocusNode accepts, searching first in the direction of travel.
		/// </summary>
		protected override int FocusedRowIndex {
			get {
				return base.FocusedRowIndex;
			}
			set {
				if (IsDataReset) {
					return;
				}
				if (!IsKeyDown) {
					base.FocusedRowIndex = value;
				} else {
					typeof(TreeList).GetField("focusedNodeCandidate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, null);
					// Example: focus on 5 and Up requests 4; if 4 is refused and 3 is accepted,
					// focus goes to 3. A delta of 0 changes nothing.
					var delta = value - FocusedRowIndex;
					if (delta < 0) {
						var i = value;
						int? newIndex = null;
						for (; i > -1; i--) {
							var node = GetNodeByVisibleIndex(i);
							if (CanFocusNode(FocusedNode, node)) {
								newIndex = i;
								break;
							}
						}
						// Fallback when nothing above was focusable: search back from the
						// requested index toward the current one, excluding the current row.
						i = value;
						while (newIndex == null && i < FocusedRowIndex) {
							var node = GetNodeByVisibleIndex(i);
							if (CanFocusNode(FocusedNode, node))
							{
								newIndex = i;
								break;
							}
							i++;
						}
						if (newIndex != null) {
							base.FocusedRowIndex = newIndex.Value;
						}
					} else if (delta > 0) {
						var i = value;
						int? newIndex = null;
						for (; i < RowCount; i++) {
							var node = GetNodeByVisibleIndex(i);
							if (CanFocusNode(FocusedNode, node)) {
								newIndex = i;
								break;
							}
						}
						// Fallback when nothing below was focusable: search back from the
						// requested index down to row 0.
						i = value;
						while (newIndex == null && i > -1) {
							var node = GetNodeByVisibleIndex(i);
							if (CanFocusNode(FocusedNode, node)) {
								newIndex = i;
								break;
							}
							i--;
						}
						if (newIndex != null) {
							base.FocusedRowIndex = newIndex.Value;
						}
					}
				}
			}
		}

		/// <summary>
		/// The finally block guarantees IsKeyDown is cleared even if key handling throws, so later
		/// mouse or code focus changes take the plain path.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			IsKeyDown = true;
			try
			{
				base.OnKeyDown(e);
			}
			finally
			{
				IsKeyDown = false;
			}
		}

		/// <summary>
		/// Toggling attaches or detaches the Click handler that cycles a cell's check state, and
		/// never leaves it attached twice.
		/// </summary>
		[DefaultValue(false)]
		[Category("Behavior")]
		public bool AllowRowClickToSelect
		{
			get
			{
				return _allowRowClickToSelect;
			}
			set
			{
				if (value == _allowRowClickToSelect)
				{
					return;
				}
				if (_allowRowClickToSelect)
				{
					Click -= GarvanexTreeList2_Click;
				}
				_allowRowClickToSelect = value;
				if (_allowRowClickToSelect)
				{
					Click += GarvanexTreeList2_Click;
				}
			}
		}

		[DefaultValue(true)]
		public bool AutoRestoreNodesData { get; set; }

		#region Data source

		public TreeListData Data
		{
			get
			{
				return base.Data;
			}
		}

		[Category("Data")]
		[AttributeProvider(typeof(IListSource))]
		[DefaultValue(null)]
		public object DataSource
		{
			get
			{
				return base.DataSource;
			}
			// Moves the ListChanged subscription from the old IBindingList to the new one before
			// rebinding, so Reset snapshots come only from the current list.
			set
			{
				if (base.DataSource == value)
				{
					return;
				}

				var bindingList = base.DataSource as IBindingList;
				if (bindingList != null)
				{
					bindingList.ListChanged -= DataSource_ListChanged;
				}

				bindingList = value as IBindingList;

				if (bindingList != null)
				{
					bindingList.ListChanged += DataSource_ListChanged;
				}

				base.DataSource = value;

				if (AutoExpand)
				{
					ExpandAll();
					FilterNodes();
				}
			}
		}
		#endregion

		#endregion

		#endregion
	}
}
