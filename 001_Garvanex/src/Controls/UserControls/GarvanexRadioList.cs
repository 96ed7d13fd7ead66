/*
 * Shows a single-choice list as a column of radio-style check edits, each with a gray description
 * label under it. Any change to Items calls Bind, which disposes and rebuilds every child control
 * and waits until the window handle exists. Selection runs both ways. The SelectedValue setter
 * stores the value, checks the matching edit and raises SelectedValueChanged, while a user check,
 * or a click on a description, sets SelectedValue through checkEdit_CheckStateChanged. The setter
 * holds _monitor so the check it causes is not written back, and _checkEdits keeps the edits in
 * item order for UpdateChecks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.Properties;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// <para>
    /// Выбор из списка, представленного в виде радио-кнопок.
    /// </para>
    /// </summary>
    public class GarvanexRadioList : GarvanexXtraUserControl
    {
        /// <summary>
        /// Список элементов.
        /// </summary>
        private readonly IList<GarvanexCheckEdit> _checkEdits = new List<GarvanexCheckEdit>();

        /// <summary>
        /// Коллекция значений.
        /// </summary>
        private readonly ResetableObservableCollection<RadioListItem> _items = new ResetableObservableCollection<RadioListItem>();

        /// <summary>
        /// Предотвращает циклическую перерисовку.
        /// </summary>
        private readonly SimpleMonitor _monitor = new SimpleMonitor();

        /// <summary>
        /// Выбранное значение.
        /// </summary>
        private object _selectedValue;

        /// <summary>
        /// Контейнер компонентов.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Инициализирует новый экземпляр класса GarvanexRadioList.
        /// </summary>
        public GarvanexRadioList()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent, so from here on every notification from _items
            // leads to a full rebuild in Bind.
            _items.CollectionChanged += _items_CollectionChanged;
        }

        /// <summary>
        /// Получает коллекцию значений списка.
        /// </summary>
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ICollection<RadioListItem> Items
        {
            get
            {
                // Callers get the live collection, so an Add, Remove or Clear from code or from
                // designer Content serialization triggers Bind.
                return _items;
            }
        }
        
        /// <summary>
        /// Получает или задает выбранное значение.
        /// </summary>
        [Category("Data")]
        public object SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                // Static Equals handles null and compares boxed keys by value; setting the current
                // value again does nothing and raises no event.
                if (!Equals(_selectedValue, value))
                {
                    // While the monitor is in use, checkEdit_CheckStateChanged skips writing back
                    // the check that UpdateChecks causes.
                    using (_monitor.Use())
                    {
                        // The value is stored before UpdateChecks, so a value that matches no item
                        // is still kept and reported: no edit changes but the event fires. A later
                        // Bind checks it if an item with that key appears, and otherwise checks
                        // the first item, which replaces it.
                        _selectedValue = value;
                        UpdateChecks(value);

                        OnSelectedValueChanged(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Устанавливает значения списка.
        /// </summary>
        /// <param name="lookup">Значения.</param>
        public void SetData(IEnumerable<ILookupEntryWithDescription> lookup)
        {
            // Reset replaces the whole contents with items copied from lookup; Enumerable.Select
            // throws ArgumentNullException for a null lookup.
            _items.Reset(lookup.Select(x => new RadioListItem { Description = x.Description, Text = x.Text, Key = x.Key }));
        }

        /// <summary>
        /// Вызывается при загрузке контрола.
        /// </summary>
        /// <param name="e">Данные о событии.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only in the designer and only for an empty list, a sample item is added so the
            // control has something to show; the Add reaches Bind through CollectionChanged.
            if (DesignMode && Items.Count == 0)
            {
                Items.Add(new RadioListItem { Description = "Item 1 Description", Text = "Item 1", Key = 1 });
            }
        }

        #region Events

        /// <summary>
        /// Произошло изменение значения.
        /// </summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>
        /// Запускает событие изменения значения.
        /// </summary>
        /// <param name="e">Данные о событии.</param>
        protected virtual void OnSelectedValueChanged(EventArgs e)
        {
            // Copying the delegate first stops a handler that is removed between the null check
            // and the call from causing a NullReferenceException.
            var handler = SelectedValueChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Привязывает список элементов.
        /// </summary>
        private void Bind()
        {
            // Children are built only once the handle exists; until then the rebuild is postponed
            // to HandleCreated, whose handler detaches itself and calls Bind again.
            if (!IsHandleCreated)
            {
                HandleCreated += GarvanexRadioList_HandleCreated;
                return;
            }

            // Redraw and layout are held off while the children are replaced, so the control is
            // not painted in a partly built state.
            using (this.NoRedraw())
            {
                SuspendLayout();

                var controls = new List<Control>();

                var oldControls = Controls.Cast<Control>().ToArray();

                // The old children lose their bindings, are removed and are then disposed, and
                // _checkEdits is emptied, so no edit from the previous item set remains in it.
                foreach (Control item in oldControls)
                {
                    item.DataBindings.Clear();
                }

                Controls.Clear();

                foreach (var oldControl in oldControls)
                {
                    oldControl.Dispose();
                }
                _checkEdits.Clear();

                for (int i = 0; i < _items.Count; i++)
                {
                    var item = _items[i];

                    // Tag holds the item so UpdateChecks and label_Click can map a control back to
                    // its key; TabIndex follows item order.
                    var checkEdit = new GarvanexCheckEdit
                    {
                        Dock = DockStyle.Top,
                        Margin = new Padding(0),
                        AutoSize = true,
                        Padding = new Padding(0),
                        Tag = item,
                        TabStop = true,
                        TabIndex = i,
                        GarvanexControlProperties =
                          {
                              ControlStyle = ControlStyleKind.DefaultEditor,
                              UiStyleConrtollerStyle = Style.Default 
                          }
                    };

                    checkEdit.Properties.AllowFocused = true;
                    checkEdit.Properties.AutoHeight = true;
                    checkEdit.Properties.FullFocusRect = true;
                    checkEdit.Properties.CheckStyle = CheckStyles.UserDefined;
                    // All edits share radio group 0, so checking one unchecks the others;
                    // checkEdit_CheckStateChanged ignores those Unchecked changes.
                    checkEdit.Properties.RadioGroupIndex = 0;
                    checkEdit.Properties.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
                    checkEdit.Properties.Appearance.Options.UseTextOptions = true;
                    checkEdit.Text = item.Text;
                    checkEdit.CheckStateChanged += checkEdit_CheckStateChanged;
                    controls.Add(checkEdit);

                    _checkEdits.Add(checkEdit);

                    // The description label is indented 20 pixels and auto-sizes vertically, so
                    // wrapped text increases its height.
                    var label = new GarvanexLabel
                    {
                        Dock = DockStyle.Top,
                        Padding = new Padding(20, 0, 0, 0),
                        AutoSizeMode = LabelAutoSizeMode.Vertical,
                        Margin = new Padding(0),
                        Tag = item,
                        GarvanexControlProperties =
                          {
                              ControlStyle = ControlStyleKind.Default,
                              UiStyleConrtollerStyle = Style.DescriptionGray
                          }
                    };

                    label.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
                    label.Appearance.Options.UseTextOptions = true;
                    label.Text = item.Description;
                    label.Click += label_Click;
                    controls.Add(label);

                    // The spacer is 10 pixels between items and 0 after the last one, so three
                    // items get 10, 10 and 0.
                    var verticalSpaceHolder = new Panel
                    {
                        Size = new Size(0, i == _items.Count - 1 ? 0 : 10),
                        Dock = DockStyle.Top
                    };
                    controls.Add(verticalSpaceHolder);
                }

                // Top docking starts from the end of Controls, so the list is reversed to keep
                // item order on screen. With two items, [e1, l1, s1, e2, l2, s2] becomes [s2, l2,
                // e2, s1, l1, e1], and e1 ends up topmost.
                controls.Reverse();

                Controls.AddRange(controls.ToArray());

                ResumeLayout(false);

                // An empty list checks nothing and leaves _selectedValue as it is.
                if (!_checkEdits.Any())
                {
                    return;
                }

                // If the stored value is still a key, its edit is checked again; the handler then
                // sets SelectedValue to the same value, and Equals stops it there.
                if (_items.Any(x => Equals(x.Key, _selectedValue)))
                {
                    UpdateChecks(_selectedValue);
                }
                else
                {
                    // Otherwise the first item wins. Checking it runs checkEdit_CheckStateChanged
                    // with the monitor idle, so SelectedValue becomes its key and
                    // SelectedValueChanged fires. Example: keys 1, 2 and 3 with a stored null
                    // select 1.
                    _checkEdits.First().CheckState = CheckState.Checked;
                }
            }
        }

        /// <summary>
        /// Вызывается, когда создается привязанный контрол.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы события.</param>
        private void GarvanexRadioList_HandleCreated(object sender, EventArgs e)
        {
            // The handler detaches itself first, so a later recreation of the handle does not
            // trigger another rebuild.
            HandleCreated -= GarvanexRadioList_HandleCreated;
            Bind();
        }

        /// <summary>
        /// Вызывается при изменении элементов.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы события.</param>
        private void _items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Every kind of change, even a single Add, rebuilds all children.
            Bind();
        }

        /// <summary>
        /// Вызывается при нажатии на описание.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы события.</param>
        private void label_Click(object sender, EventArgs e)
        {
            var label = (GarvanexLabel)sender;
            // Clicking a description checks its edit; with the monitor idle, that check sets
            // SelectedValue through checkEdit_CheckStateChanged.
            UpdateChecks(((RadioListItem)label.Tag).Key);
        }

        /// <summary>
        /// Выбирает контрол.
        /// </summary>
        /// <param name="value">Выбранное значение.</param>
        private void UpdateChecks(object value)
        {
            // Edits are matched by key with static Equals: with duplicate keys the first edit
            // wins, and an unknown value leaves every edit as it is.
            var checkEdit = _checkEdits.FirstOrDefault(x => Equals(value, ((RadioListItem)x.Tag).Key));
            if (checkEdit != null)
            {
                checkEdit.CheckState = CheckState.Checked;
            }
        }

        /// <summary>
        /// Вызывается при изменении состояния выбор.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы события.</param>
        private void checkEdit_CheckStateChanged(object sender, EventArgs e)
        {
            var checkEdit = (CheckEdit)sender;

            // Only changes to Checked count; the Unchecked changes caused by the radio group are
            // ignored.
            if (checkEdit.CheckState == CheckState.Checked)
            {
                var item = (RadioListItem)checkEdit.Tag;

                // The monitor is busy only while the SelectedValue setter runs, and by then the
                // setter has already stored this key.
                if (!_monitor.IsBusy)
                {
                    SelectedValue = item.Key;
                }
            }
        }

        /// <summary>
        /// Освобождает используемые ресурсы.
        /// </summary>
        /// <param name="disposing">Нужно ли освободить управляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализирует компоненты.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // GarvanexRadioList
            // 
            Name = "RadioListControl";
            ResumeLayout(false);
        }
    }
}
