/*
 * Shows a model's properties as a three-column table (caption, editor, read-only text) above a bar
 * of command buttons. When a model is bound, RefreshControls rebuilds every row from
 * vm.Properties, and RefreshCommands fits the buttons in _bottom to vm.Commands; later changes to
 * the command list run RefreshCommands again. Row bindings go into the shared ControlBindings,
 * which is cleared on unbind, while button bindings live in _bottomBindings and are cleared on
 * each button refresh. _controlInfos maps a property name to its row controls. Whether the bottom
 * bar shows depends on IsCommandPanelVisible and on the commands or visible buttons present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views.PropertiesView
{
    /// <summary>
    /// Краткое описание: Представление для отображения свойств объекта. Представляет из себя таблицу, в которой
    /// для каждого свойства есть отдельная строка. В строке есть колонка с функциональным контролом для отображения/
    /// редактирования свойства, а так же колонка с текстовым представлением свойства. Представление так же имеет нижнюю
    /// контрол-панель, в которую помещаются кнопки, отображаемые в представлении.<br/>
    /// Связанная главная MV: <see cref="PropertiesViewModel"/><br/>
    /// Связанные компоненты: <see cref="Property"/><br/>
    /// </summary>
    public class PropertiesView : GarvanexXtraView
    {
        #region Fields

        /// <summary>
        /// Список ControlInfo. Создается при каждом обновлении списка свойств.
        /// </summary>
        private readonly Dictionary<string, ControlInfo> _controlInfos = new Dictionary<string, ControlInfo>();

        /// <summary>
        /// Хранит состояние индикатора видимости панели кнопок, отображаемых снизу таблицы свойств.
        /// </summary>
        private bool _isCommandPanelVisible = true;

        private IContainer components;
        private GarvanexViewHeaderControl _header;
        private GarvanexScrollableControl _scrollable;
        private GarvanexTableLayoutPanel _table;
        private GarvanexLabel _focusModeCaption;
        private GarvanexTextEdit _focusModeText;
        private GarvanexTrackBarControl garvanexTrackBarControl1;
        private GarvanexBorder _bottomBorder;
        /// <summary>
        /// RefreshCommands pairs the controls in _bottom with commands by index, so any control a
        /// subclass adds here takes a command slot.
        /// </summary>
        protected GarvanexFlowLayoutPanel _bottom;

        #endregion

        /// <summary>
        /// Биндинги, используемые в панели кнопок, отображаемых снизу таблицы свойств. Это не обязательно делать,
        /// однако проще очистить лишь эти биндинги, чем фильтровать все список ControlBindings.
        /// </summary>
        private readonly ControlBindings _bottomBindings;

        #region Constructors

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public PropertiesView()
        {
            // Must run first: _header, _table and _bottom used below are created here, and
            // _bottomBindings needs _bottom to be non-null.
            InitializeComponent();

            ViewModelType = typeof(PropertiesViewModel);
            // The binding handler casts ViewModel to PropertiesViewModel, so a model of another
            // type makes the cast throw.
            ViewModelBinding += PropertiesView_ViewModelBinding;
            ViewModelUnbinding += PropertiesView_ViewModelUnbinding;

            _header.HtmlImages = UiGlobals.ImageStore16.ImageCollection;

            _table.DrawLines = true;
            // Column 1 is the editor column; it gets a resize handler built with the values 100
            // and 390.
            _table.Resize += GarvanexTableLayoutPanel.CreateColumnMinMaxWidthHandler(1, 100, 390);

            // Вызываем отдельно биндинги для контроола, что-бы не затерать биндинги, установленные для других контролов.
            _bottomBindings = new ControlBindings(_bottom);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Панель кнопок, находящихся внизу таблицы.
        /// </summary>
        [DefaultValue(true)]
        public bool IsCommandPanelVisible
        {
            get { return _isCommandPanelVisible ; }
            set
            {
                // The event and the border update run only when SetField returns true.
                if (PropertyChangedNotifier.SetField(ref _isCommandPanelVisible, value))
                {
                    // The event is raised before the border is updated, so handlers still see the
                    // old _bottomBorder.Visible.
                    OnIsCommandPanelVisibleChanged();
                    // The bottom bar sits inside _bottomBorder, so hiding the border hides the
                    // whole bar. It is shown only when the flag is on and the model has at least
                    // one command.
                    _bottomBorder.Visible = IsCommandPanelVisible && HasCommands();
                }
            }
        }

        /// <summary>
        /// Видимость шапки.
        /// </summary>
        [DefaultValue(true)]
        public bool IsHeaderVisible
        {
            // In WinForms, Visible reads false while any parent is hidden, so this can read false
            // even after true was set.
            get { return _header.Visible; }
            set { _header.Visible = value; }
        }

        /// <summary>
        /// Событие, вызываемое при изменении видимости панели с кнопками снизу.
        /// </summary>
        public event EventHandler IsCommandPanelVisibleChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Создает контрол, предназначенный представлять кнопку панели действий.
        /// </summary>
        /// <returns>Кнопка.</returns>
        protected virtual Control CreateControlForAction()
        {
            // Each button uses the flow-panel button style and sizes to its content;
            // RefreshCommands sets its text, image and command afterwards.
            var btn = new GarvanexSimpleButton
            {
                AllowFocus = true,
                Visible = true,
                GarvanexControlProperties = { ControlStyle = ControlStyleKind.FlowPanelButtonStyle1 },
                AutoSize = true
            };
            Ui.ApplyControlStyle(btn);
            btn.Visible = true;
            btn.ScaleToContainer(this);
            return btn;
        }

        /// <summary>
        /// Вызывает событие <see cref="IsCommandPanelVisibleChanged"/>.
        /// </summary>
        protected virtual void OnIsCommandPanelVisibleChanged()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            EventHandler handler = IsCommandPanelVisibleChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Добавляет поля для отображения свойства объекта.
        /// </summary>
        /// <param name="property">Свойство объекта. Этот объект является абстракцией объекта, отображаемого в
        /// представлении.</param>
        private void AddControls(Property property)
        {
            // New rows go after the last one. Tab order per row is caption row*3+1, editor +2,
            // text +3; for example row 2 gives 7, 8 and 9.
            int row = _table.RowCount;
            GarvanexLabel label = new GarvanexLabel
            {
                GarvanexControlProperties = { ControlStyle = ControlStyleKind.DefaultEditor, UiStyleConrtollerStyle = Style.EditorCaption },
                Margin = new Padding(5),
                MinimumSize = new Size(0, 30),
                Name = "_" + property.Name + "Caption",
                Size = new Size(80, 30),
                TabIndex = row * 3 + 1,
                Text = property.Caption
            };
            // Read-only text box that shows the value as text in column 2; only range rows bind it
            // here.
            GarvanexTextEdit textEdit = new GarvanexTextEdit
            {
                GarvanexControlProperties = { ControlStyle = ControlStyleKind.DefaultEditor, UiStyleConrtollerStyle = Style.Editor },
                Dock = DockStyle.Top,
                Margin = new Padding(5),
                MinimumSize = new Size(0, 30),
                Name = "_" + property.Name + "Text",
                Size = new Size(90, 28),
                MaximumSize = new Size(380, 0),
                TabIndex = row * 3 + 3
            };
            textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            textEdit.Properties.ReadOnly = true;
            textEdit.Properties.UseReadOnlyAppearance = false;
            // Its disabled background matches the view, so it blends in when the Enabled binding
            // turns it off.
            textEdit.Properties.AppearanceDisabled.BackColor = BackColor;

            // Only lookup rows set this to false, so their text box stays hidden.
            bool showTextEdit = true;
            Control editControl = null;
            if (property is LookupProperty) // LookupProperty
            {
                var lookupProperty = (LookupProperty) property;
                GarvanexLookupEdit edit = new GarvanexLookupEdit
                {
                    GarvanexControlProperties = { ControlStyle = ControlStyleKind.DefaultEditor, UiStyleConrtollerStyle = Style.Editor },
                    Dock = DockStyle.Top,
                    Margin = new Padding(5),
                    MinimumSize = new Size(0, 30),
                    Name = "_" + lookupProperty.Name + "Edit"
                };
                edit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                // An empty NullText shows a blank field when the lookup has no value.
                edit.Properties.NullText = "";
                edit.Size = new Size(364, 28);
                edit.MaximumSize = new Size(380, 0);
                edit.TabIndex = row * 3 + 2;
                edit.Properties.UseChangedBackColor = true;
                editControl = edit;
                showTextEdit = false;

                // The binding goes into ControlBindings, so PropertiesView_ViewModelUnbinding
                // removes it.
                PropertiesViewBindingHelpers.BindLookup(ControlBindings, edit, lookupProperty);
            }
            else if (property is RangeProperty) // RangeProperty
            {
                var rangeProperty = (RangeProperty) property;
                GarvanexTrackBarControl trackBar = new GarvanexTrackBarControl
                {
                    Dock = DockStyle.Top,
                    Location = new Point(95, 5),
                    Margin = new Padding(5),
                    MinimumSize = new Size(0, 30),
                    Name = "_" + rangeProperty.Name + "Edit"
                };
                // With the mouse wheel off, wheel input over the slider does not change its value.
                trackBar.Properties.AllowMouseWheel = false;
                trackBar.Properties.AutoSize = false;
                trackBar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                trackBar.Properties.LabelAppearance.Options.UseTextOptions = true;
                trackBar.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                trackBar.Properties.ShowLabels = true;
                trackBar.Properties.TickStyle = TickStyle.None;
                trackBar.Properties.UseChangedBackColor = true;
                trackBar.Size = new Size(364, 30);
                trackBar.MaximumSize = new Size(380, 0);
                trackBar.TabIndex = row * 3 + 2;
                editControl = trackBar;

                // With digits at 2 the format is "0.00", so 3.14159 shows as "3.14" (the separator
                // follows the current culture), and null stays null.
                int digits = 2;
                string format = digits > 0 ? "0." + new string('0', digits) : null;
                var formatter = new DelegateFormatter((f, x) => x == null ? null : Convert.ToDouble(x).ToString(format));
                PropertiesViewBindingHelpers.DelegateValueConverter converter;
                if (digits == -1)
                {
                    // Вычисляем округление, в зависимости от максимальной и минимальной границы.
                    double range = (Convert.ToDouble(rangeProperty.Max) - Convert.ToDouble(rangeProperty.Min)) / 100;
                    // Finds the first power of ten that lifts one percent of the range above 1.
                    // For Min 0 and Max 1 the range is 0.01: i=0 gives 0.01, i=1 gives 0.1, i=2
                    // gives exactly 1 (not above 1), and i=3 gives 10, so digits becomes 3. The
                    // loop stops at 9.
                    int digitIndex = 0;
                    for (; digitIndex < 9; digitIndex++)
                    {
                        if (range * Math.Pow(10, digitIndex) > 1)
                            break;
                    }
                    digits = digitIndex;
                }

                if (1 == 1)
                    converter = new PropertiesViewBindingHelpers.DelegateValueConverter(x => Math.Round(Convert.ToDouble(x), digits));

                // The converter rounds slider values to digits places with Math.Round's default
                // midpoint-to-even rule (0.456 becomes 0.46, 0.125 becomes 0.12). The lambda
                // captures the variable digits, not its value at this point.
                PropertiesViewBindingHelpers.BindTrackBar(ControlBindings, trackBar, rangeProperty, converter, formatter);

                // The text box shows Value through the same formatter as the slider labels, and
                // changes are pushed on each property change.
                ControlBindings.AddBinding<GarvanexTextEdit, object, Property, object>(
                    textEdit,
                    x => x.EditValue,
                    property,
                    x => x.Value,
                    x => x.FormatWith(formatter),
                    null,
                    DataSourceUpdateMode.OnPropertyChanged);

                // One-way: the text box is enabled only while the property is editable.
                ControlBindings.AddOneWayBinding<GarvanexTextEdit, bool, Property, bool>(
                    textEdit,
                    x => x.Enabled,
                    property,
                    x => x.IsEditable);
            }

            var controlInfo = new ControlInfo
            {
                Property = property,
                Row = row,
                Label = label,
                Edit = editControl,
                TextEdit = textEdit,
                ShowTextEdit = showTextEdit
            };
            // Keyed by Name: a second property with the same name replaces the entry here, but
            // both rows stay in the table.
            _controlInfos[property.Name] = controlInfo;

            // Добавляем контролы.
            _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // The AutoSize row style is added before RowCount grows, so style index and row index
            // stay equal.
            _table.RowCount++;
            // Column 0 holds captions, 1 editors and 2 text. A property that is neither lookup nor
            // range has no editor, and its column 1 cell stays empty.
            _table.Controls.Add(label, 0, row);
            if (editControl != null)
                _table.Controls.Add(editControl, 1, row);
            _table.Controls.Add(textEdit, 2, row);
            // Only rows with an editor sync visibility; in other rows the caption and text box
            // keep their own.
            if (controlInfo.Edit != null)
            {
                // Runs on every VisibleChanged of the editor, so the caption and text box keep
                // following it after creation, not just now.
                controlInfo.Edit.VisibleChanged += (o1, e1) =>
                {
                    if (controlInfo.TextEdit != null)
                        controlInfo.TextEdit.Visible = controlInfo.ShowTextEdit && controlInfo.Edit.Visible;
                    if (controlInfo.Label != null)
                        controlInfo.Label.Visible = controlInfo.Edit.Visible;
                };
                // Initial sync; it reads the editor's current Visible, which also reflects whether
                // its parents are shown.
                if (controlInfo.TextEdit != null)
                    controlInfo.TextEdit.Visible = controlInfo.ShowTextEdit && controlInfo.Edit.Visible;
                if (controlInfo.Label != null)
                    controlInfo.Label.Visible = controlInfo.Edit.Visible;
            }
        }

        /// <summary>
        /// Returns true when the bound model has at least one command.
        /// </summary>
        private bool HasCommands()
        {
            var vm = ViewModel as PropertiesViewModel;
            // A missing model or one of another type counts as having no commands.
            return vm != null && vm.Commands.Count > 0;
        }

        /// <summary>
        /// Изменена видимость кнопки панели действий.
        /// </summary>
        private void control_VisibleChanged(object sender, EventArgs e)
        {
            // Checks the buttons that are actually visible, not the command count, so hidden
            // surplus buttons do not keep the bar shown.
            _bottomBorder.Visible = IsCommandPanelVisible && _bottom.Controls.OfType<Control>().Any(x => x.Visible);
        }

        /// <summary>
        /// Изменен список команд.
        /// </summary>
        private void ListCommands_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Обновляем кнопки.
            RefreshCommands((PropertiesViewModel) ViewModel);
        }

        /// <summary>
        /// Выполнился биндинг с UI.
        /// </summary>
        private void PropertiesView_ViewModelBinding(object sender, EventArgs e)
        {
            var vm = (PropertiesViewModel) ViewModel;
            // Rows are rebuilt before buttons, and the list handler is attached last, so this
            // first build does not run twice.
            RefreshControls(vm);
            RefreshCommands(vm);

            // Each bind attaches one handler, and the matching unbind removes it.
            vm.Commands.ListChanged += ListCommands_ListChanged;
        }

        /// <summary>
        /// Выполнился анбинг UI.
        /// </summary>
        private void PropertiesView_ViewModelUnbinding(object sender, EventArgs e)
        {
            var vm = (PropertiesViewModel) ViewModel;
            // Detaches from the same model instance that was bound, which must still be ViewModel
            // at this point.
            vm.Commands.ListChanged -= ListCommands_ListChanged;
            // This removes the row bindings added through ControlBindings.
            ControlBindings.Clear();
        }

        /// <summary>
        /// Обновляет кнопки панели действий.
        /// </summary>
        /// <param name="vm">Модель.</param>
        private void RefreshCommands(PropertiesViewModel vm)
        {
            // Очищаем биндинги.
            _bottomBindings.Clear();

            // Добавляем кнопки.
            for (int need = vm.Commands.Count - _bottom.Controls.Count, i = 0; i < need; i++)
            {
                // need is commands minus existing buttons, so buttons are only ever added: 5
                // commands and 2 buttons add 3, while 3 commands and 5 buttons add none.
                Control btn = CreateControlForAction();
                _bottom.Controls.Add(btn);
            }

            // Rebinds buttons to commands by position, using the bindings cleared at the start of
            // this method.
            for (int i = 0; i < vm.Commands.Count; i++)
            {
                UiCommand command = vm.Commands[i];
                // CreateControlForAction is virtual and returns Control, but every button here is
                // cast to GarvanexSimpleButton. An override must return that type or this cast
                // throws InvalidCastException.
                GarvanexSimpleButton btn = (GarvanexSimpleButton) _bottom.Controls[i];
                // A button may have been hidden by an earlier refresh with fewer commands.
                btn.Visible = true;
                _bottomBindings.AddOneWayBinding<GarvanexSimpleButton, string, UiCommand, string>(
                    btn,
                    x => x.Text,
                    command,
                    x => x.Text);
                _bottomBindings.AddOneWayBinding<GarvanexSimpleButton, Image, UiCommand, Image>(
                    btn,
                    x => x.Image,
                    command,
                    x => x.Image);
                _bottomBindings.AddCommandBinding(btn, command);
                btn.VisibleChanged += control_VisibleChanged;
                // The detach action is registered with _bottomBindings, so removing the handler is
                // tied to that binding set, which is cleared at the start of every refresh.
                PropertiesViewBindingHelpers.Register(_bottomBindings, () => btn.VisibleChanged -= control_VisibleChanged);
            }
            // Surplus buttons are hidden rather than removed, so a later, longer command list
            // reuses them.
            for (int i = vm.Commands.Count; i < _bottom.Controls.Count; i++)
                _bottom.Controls[i].Visible = false;

            // The final visibility uses the command count; per-button changes afterwards go
            // through control_VisibleChanged.
            _bottomBorder.Visible = IsCommandPanelVisible && vm.Commands.Count > 0;
        }

        /// <summary>
        /// Обновляет строки свойств.
        /// </summary>
        /// <param name="vm">Модель.</param>
        private void RefreshControls(PropertiesViewModel vm)
        {
            // Resets the table to three columns: auto-sized caption, editor filling the rest, and
            // auto-sized text.
            _table.RowStyles.Clear();
            _table.ColumnStyles.Clear();
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _table.RowCount = 0;
            _table.ColumnCount = 3;
            // A snapshot is taken before Clear, because the controls must still be reachable
            // afterwards to dispose them.
            var oldControls = _table.Controls.Cast<Control>().ToArray();
            _table.Controls.Clear();
            // Controls.Clear only detaches controls; disposing here frees each old row, including
            // the placeholder row set up in InitializeComponent.
            foreach (var oldControl in oldControls)
                oldControl.Dispose();
            // _controlInfos is rebuilt with the rows, so it only holds the current model's
            // properties.
            _controlInfos.Clear();

            // Rows appear in the order of vm.Properties.
            foreach (Property member  in vm.Properties)
                AddControls(member);
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and it has been assigned.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the header docked top, the scrollable area filling the middle with _table
        /// inside, and _bottomBorder docked bottom with the _bottom flow panel inside. The sample
        /// caption, text and slider row in _table is replaced on the first RefreshControls.
        /// </summary>
        private void InitializeComponent()
        {
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._focusModeCaption = new Garvanex.Controls.Controls.GarvanexLabel();
            this._focusModeText = new Garvanex.Controls.Controls.GarvanexTextEdit();
            this.garvanexTrackBarControl1 = new Garvanex.Controls.Controls.GarvanexTrackBarControl();
            this._bottomBorder = new Garvanex.Controls.UserControls.GarvanexBorder();
            this._bottom = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._scrollable.Panel.SuspendLayout();
            this._scrollable.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._focusModeText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexTrackBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexTrackBarControl1.Properties)).BeginInit();
            this._bottomBorder.Panel.SuspendLayout();
            this._bottomBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this._header.AllowHtmlString = true;
            this._header.AutoSize = true;
            this._header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // 
            // 
            this._header.ControlPanel.AutoSize = true;
            this._header.ControlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._header.ControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._header.ControlPanel.Location = new System.Drawing.Point(0, 0);
            this._header.ControlPanel.Margin = new System.Windows.Forms.Padding(0);
            this._header.ControlPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this._header.ControlPanel.Name = "Panel";
            this._header.ControlPanel.Size = new System.Drawing.Size(10, 30);
            this._header.ControlPanel.TabIndex = 17;
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.DrawLine = true;
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Heading;
            this._header.IsFormHeader = false;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Margin = new System.Windows.Forms.Padding(0);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(564, 51);
            this._header.TabIndex = 2;
            this._header.Text = "Properties";
            // 
            // _scrollable
            // 
            this._scrollable.BackColor = System.Drawing.Color.Transparent;
            this._scrollable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._scrollable.Location = new System.Drawing.Point(0, 51);
            this._scrollable.Margin = new System.Windows.Forms.Padding(0);
            this._scrollable.Name = "_scrollable";
            // 
            // _scrollable.Panel
            // 
            this._scrollable.Panel.Controls.Add(this._table);
            this._scrollable.Size = new System.Drawing.Size(564, 156);
            this._scrollable.TabIndex = 3;
            // 
            // _table
            // 
            this._table.AutoSize = true;
            this._table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._table.ColumnCount = 3;
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._table.Controls.Add(this._focusModeCaption, 0, 0);
            this._table.Controls.Add(this._focusModeText, 2, 0);
            this._table.Controls.Add(this.garvanexTrackBarControl1, 1, 0);
            this._table.Dock = System.Windows.Forms.DockStyle.Top;
            this._table.Location = new System.Drawing.Point(0, 0);
            this._table.Margin = new System.Windows.Forms.Padding(0);
            this._table.Name = "_table";
            this._table.RowCount = 1;
            this._table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._table.Size = new System.Drawing.Size(564, 40);
            this._table.TabIndex = 2;
            // 
            // _focusModeCaption
            // 
            this._focusModeCaption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._focusModeCaption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.EditorCaption;
            this._focusModeCaption.Location = new System.Drawing.Point(5, 5);
            this._focusModeCaption.Margin = new System.Windows.Forms.Padding(5);
            this._focusModeCaption.MinimumSize = new System.Drawing.Size(0, 30);
            this._focusModeCaption.Name = "_focusModeCaption";
            this._focusModeCaption.Size = new System.Drawing.Size(52, 30);
            this._focusModeCaption.TabIndex = 50;
            this._focusModeCaption.Text = "Caption";
            // 
            // _focusModeText
            // 
            this._focusModeText.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.DefaultEditor;
            this._focusModeText.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Editor;
            this._focusModeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this._focusModeText.Location = new System.Drawing.Point(469, 5);
            this._focusModeText.Margin = new System.Windows.Forms.Padding(5);
            this._focusModeText.MinimumSize = new System.Drawing.Size(0, 30);
            this._focusModeText.Name = "_focusModeText";
            this._focusModeText.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._focusModeText.Properties.ReadOnly = true;
            this._focusModeText.Properties.UseReadOnlyAppearance = false;
            this._focusModeText.Size = new System.Drawing.Size(90, 28);
            this._focusModeText.TabIndex = 88;
            // 
            // garvanexTrackBarControl1
            // 
            this.garvanexTrackBarControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.garvanexTrackBarControl1.EditValue = null;
            this.garvanexTrackBarControl1.Location = new System.Drawing.Point(67, 5);
            this.garvanexTrackBarControl1.Margin = new System.Windows.Forms.Padding(5);
            this.garvanexTrackBarControl1.MinimumSize = new System.Drawing.Size(0, 30);
            this.garvanexTrackBarControl1.Name = "garvanexTrackBarControl1";
            this.garvanexTrackBarControl1.Properties.AllowMouseWheel = false;
            this.garvanexTrackBarControl1.Properties.AutoSize = false;
            this.garvanexTrackBarControl1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.garvanexTrackBarControl1.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.garvanexTrackBarControl1.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.garvanexTrackBarControl1.Properties.ShowLabels = true;
            this.garvanexTrackBarControl1.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.garvanexTrackBarControl1.Size = new System.Drawing.Size(392, 30);
            this.garvanexTrackBarControl1.TabIndex = 89;
            // 
            // _bottomBorder
            // 
            this._bottomBorder.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._bottomBorder.Appearance.Options.UseBackColor = true;
            this._bottomBorder.AutoSize = true;
            this._bottomBorder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._bottomBorder.Borders = Garvanex.Controls.UserControls.Borders.Top;
            this._bottomBorder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bottomBorder.Location = new System.Drawing.Point(0, 207);
            this._bottomBorder.Margin = new System.Windows.Forms.Padding(0);
            this._bottomBorder.Name = "_bottomBorder";
            // 
            // _bottomBorder.Panel
            // 
            this._bottomBorder.Panel.AutoSize = true;
            this._bottomBorder.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._bottomBorder.Panel.BackColor = System.Drawing.Color.Transparent;
            this._bottomBorder.Panel.Controls.Add(this._bottom);
            this._bottomBorder.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bottomBorder.Panel.Location = new System.Drawing.Point(0, 1);
            this._bottomBorder.Panel.Name = "Panel";
            this._bottomBorder.Panel.Size = new System.Drawing.Size(564, 10);
            this._bottomBorder.Panel.TabIndex = 4;
            this._bottomBorder.Size = new System.Drawing.Size(564, 11);
            this._bottomBorder.TabIndex = 4;
            // 
            // _bottom
            // 
            this._bottom.AutoSize = true;
            this._bottom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._bottom.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelStyle2;
            this._bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bottom.Location = new System.Drawing.Point(0, 0);
            this._bottom.Margin = new System.Windows.Forms.Padding(0);
            this._bottom.Name = "_bottom";
            this._bottom.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this._bottom.Size = new System.Drawing.Size(564, 10);
            this._bottom.TabIndex = 1;
            this._bottom.WrapContents = false;
            // 
            // PropertiesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._scrollable);
            this.Controls.Add(this._header);
            this.Controls.Add(this._bottomBorder);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(100, 0);
            this.Name = "PropertiesView";
            this.Size = new System.Drawing.Size(564, 218);
            this._scrollable.Panel.ResumeLayout(false);
            this._scrollable.Panel.PerformLayout();
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._focusModeText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexTrackBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexTrackBarControl1)).EndInit();
            this._bottomBorder.Panel.ResumeLayout(false);
            this._bottomBorder.Panel.PerformLayout();
            this._bottomBorder.ResumeLayout(false);
            this._bottomBorder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region ControlInfo

        /// <summary>
        /// Класс, хранящий информацию по контролам, соответствующим одному свойству.
        /// </summary>
        private class ControlInfo
        {
            /// <summary>
            /// Ссылка на контрол, предназначенный для отображения/изменения свойства.
            /// </summary>
            public Control Edit { get; set; }

            /// <summary>
            /// Подпись свойства. Видима только в тех случаях, когда видимость контрола <see cref="Edit"/> - true.
            /// </summary>
            public GarvanexLabel Label { get; set; }

            /// <summary>
            /// Свойство, которое предполагается отображать.
            /// </summary>
            public Property Property { get; set; }

            /// <summary>
            /// Номер строки.
            /// </summary>
            public int Row { get; set; }

            /// <summary>
            /// Показывать ли TextEdit.
            /// </summary>
            public bool ShowTextEdit { get; set; }

            /// <summary>
            /// Ссылка на поле для отображения свойства в виде строкового значения.
            /// </summary>
            public GarvanexTextEdit TextEdit { get; set; }
        }

        #endregion
    }
}
