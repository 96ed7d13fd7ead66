/*
 * Shows one check box per token in a flow panel and keeps the SelectedItems array and the boxes in
 * step in both directions. Items can be assigned directly or taken from a BindingList, and any
 * change to that list rebuilds every box. Checking or unchecking a box recomputes SelectedItems
 * from all checked boxes and raises SelectedItemsChanged. Assigning SelectedItems pushes the state
 * to the boxes with their handler detached, so the two paths do not feed back into each other.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Diagnostics;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
  /// <summary>
  ///   UserControl for editing set of tokens
  /// </summary>
  [ToolboxItem(true)]
  public partial class TokenCheckedListEditor : GarvanexXtraUserControl
  {
    /// <summary>
    /// Kept so that its ListChanged handler can be detached when the list is replaced or the
    /// control is disposed.
    /// </summary>
    private BindingList<TokenItem> _dataSource;
    
    private TokenItem[] _items;
    /// <summary>
    /// Selection is stored separately from Items. A rebuild only reapplies it to the new boxes, so
    /// tokens no longer in Items stay in this array.
    /// </summary>
    private TokenItem[] _selectedItems;


    public TokenCheckedListEditor()
    {
      InitializeComponent();

      // Setting DataSource to null on dispose unsubscribes from ListChanged, so the list's
      // delegate no longer references this control.
      this.Disposed += TokenCheckedListEditor_Disposed;
    }

    #region Properties

    public BindingList<TokenItem> DataSource
    {
      get { return _dataSource; }
      set
      {
        if (_dataSource == value)
          return;

        if (_dataSource != null)
        {
          _dataSource.ListChanged -= _dataSource_ListChanged;
        }

        _dataSource = value;

        if (_dataSource != null)
        {
          _dataSource.ListChanged += _dataSource_ListChanged;
          // Items is a snapshot array of the list. Assigning null leaves the current boxes in
          // place.
          Items = DataSource.ToArray();
        }
      }
    }

    public  TokenItem[] Items
    {
      get { return _items; }
      set
      {
        // There is no equality check, so every assignment, even of the same array, rebuilds all
        // boxes.
        _items = value;
        UpdateItems();
      }
    }

    public  TokenItem[] SelectedItems
    {
      get { return _selectedItems; }
      set
      {
        if (_selectedItems == value)
          return;

        // The comparison is element by element: a new array with the same tokens in the same order
        // raises no event, but the same tokens in a different order count as a change.
        if (_selectedItems != null && value != null && _selectedItems.SequenceEqual(value))
          return;

        _selectedItems = value;
        UpdateSelectedItems();
        OnSelectedItemsChanged();
      }
    }

    #endregion

    #region Events

    private static readonly object SelectedItemsChangedEvent = new object();

    /// <summary>
    ///   Occurs when the selected items change.
    /// </summary>
    [UsedImplicitly]
    public event EventHandler SelectedItemsChanged
    {
      add { Events.AddHandler(SelectedItemsChangedEvent, value); }
      remove { Events.RemoveHandler(SelectedItemsChangedEvent, value); }
    }

    protected virtual void OnSelectedItemsChanged()
    {
      var handler = (EventHandler) Events[SelectedItemsChangedEvent];
      if (handler != null) handler(this, EventArgs.Empty);
    }

    #endregion

    #region Events handling

    private void _dataSource_ListChanged(object sender, ListChangedEventArgs e)
    {
      Items = DataSource.ToArray();
    }

    private void button_EditValueChanged(object sender, EventArgs e)
    {
      var button = (CheckEdit) sender;

      if (!(button.Tag is TokenItem))
        return;

      // The selection is rebuilt from every checked box in panel order rather than toggled. For
      // example, boxes A, B and C with A and C checked give [A, C].
      var selectedItems =
        _flowLayoutPanel.Controls.OfType<CheckEdit>().Where(x => x.Checked).Select(x => x.Tag as TokenItem).Where(
          x => x != null).ToArray();

      SelectedItems = selectedItems;
    }

    private void TokenCheckedListEditor_Disposed(object sender, EventArgs e)
    {
      DataSource = null;
    }

    #endregion

    #region Private methods

    private void UpdateItems()
    {
      // ToList() copies the buttons before the collection is cleared
      var oldButtons = _flowLayoutPanel.Controls.OfType<GarvanexCheckEdit>().ToList();
      _flowLayoutPanel.Controls.Clear();
      foreach (var button in oldButtons)
      {
        // Handlers are detached before disposal so that the removed boxes no longer reference this
        // control.
        button.EditValueChanged -= button_EditValueChanged;
        button.Dispose();
      }

      // With null Items the panel stays empty and the selection is not reapplied.
      if (_items != null)
      {
        _flowLayoutPanel.SuspendLayout();
        foreach (var item in _items)
        {
          var btn = new GarvanexCheckEdit();
          btn.Properties.BeginInit();
          btn.GarvanexControlProperties.ControlStyle = Helpers.ControlStyleKind.DefaultEditor;
          btn.GarvanexControlProperties.UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor;
          btn.Properties.AutoWidth = true;
          btn.Properties.AutoHeight = true;
          btn.Tag = item;
          btn.Text = item.Title;
          btn.BackColor = item.Color ?? Color.Transparent;
          // The text is set to black or white, whichever contrasts with the token color. A token
          // with no color is computed against Transparent.
          btn.ForeColor = (item.Color ?? Color.Transparent).CalculateContrastingBlackOrWhiteColor();
          btn.Margin = new Padding(0);

          _flowLayoutPanel.Controls.Add(btn);
          btn.Properties.EndInit();
          // The handler is attached only after setup, so initializing the box does not count as a
          // user check.
          btn.EditValueChanged += button_EditValueChanged;
        }
        _flowLayoutPanel.ResumeLayout();

        // The stored selection is reapplied so that the new boxes show it.
        UpdateSelectedItems();
      }
    }

    private void UpdateSelectedItems()
    {
      // A null selection leaves the boxes untouched, whereas an empty array unchecks them all.
      if (_selectedItems != null)
      {
        foreach (var button in _flowLayoutPanel.Controls.OfType<CheckEdit>())
        {
          var tokenItem = button.Tag as TokenItem;
          if (tokenItem != null)
          {
            var isSelected = _selectedItems.Contains(tokenItem);
            // Only boxes whose value differs are written. Detaching the handler around the write
            // stops button_EditValueChanged from reassigning SelectedItems in the middle of this
            // loop.
            if (!Equals(button.EditValue, isSelected))
            {
              button.EditValueChanged -= button_EditValueChanged;
              button.EditValue = isSelected;
              button.EditValueChanged += button_EditValueChanged;
            }
          }
        }
      }
    }

    #endregion
  }
}
