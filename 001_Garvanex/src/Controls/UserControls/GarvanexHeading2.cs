/*
 * Builds a heading-2 panel: a caption label sits inside a padded flow layout, which sits inside a
 * top-docked auto-sizing panel, and a one-pixel horizontal line is docked beneath it. The line is
 * added to Controls before the panel, and WinForms docks from the highest index first, so the
 * panel takes the top edge and the line sits under it. Caption and IsLineVisible keep no state of
 * their own; they read and write the label's Text and the line's Visible, and their DefaultValue
 * attributes match what InitializeComponent sets.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// <para>
    /// Класс нужен для реализации разметки окна стиля Заголовок2
    /// </para>
    /// <para>
    /// Данный класс позволяет реализовать панель стиля 
    /// Заголовок 2 согласно "CSCM-UIUX-9.19-0001_V3 CHD.pdf". 
    /// </para>
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexHeading2 : XtraUserControl
    {
        /// <summary>
        /// Контейнер компонентов.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Верхняя панель.
        /// </summary>
        private GarvanexPanel _topPanel;

        /// <summary>
        /// Панель размещения заголовка.
        /// </summary>
        private GarvanexFlowLayoutPanel _topFlowLayout;

        /// <summary>
        /// Надпись заголовка.
        /// </summary>
        private GarvanexLabel _captionLabel;

        /// <summary>
        /// Линия под заголовком.
        /// </summary>
        private GarvanexLine _line;

        /// <summary>
        /// Инициализирует новый экземпляр класса GarvanexHeading2.
        /// </summary>
        public GarvanexHeading2()
        {
            InitializeComponent();
        }

        #region Publics

        /// <summary>
        /// Получает или задает текст заголовка.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("View caption")]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Localizable(true)]
        public string Caption
        {
            // The designer default "View caption" is the text InitializeComponent assigns, so an
            // unchanged caption is not written into the designer code.
            get
            {
                return _captionLabel.Text;
            }
            set
            {
                _captionLabel.Text = value;
            }
        }

        /// <summary>
        /// Определяет видимость линии
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(true)]
        [Infrastructure.Annotations.UsedImplicitly]
        public bool IsLineVisible
        {
            // Control.Visible also reports false while a parent is hidden, so this getter can
            // return false even after true was set.
            get { return _line.Visible; }
            set { _line.Visible = value; }
        }
        #endregion

        /// <summary>
        /// Освобождает используемые ресурсы.
        /// </summary>
        /// <param name="disposing">Нужно ли освободить управляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose and only if it exists;
            // base.Dispose runs in every case and releases the child controls.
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
            _topPanel = new GarvanexPanel();
            _topFlowLayout = new GarvanexFlowLayoutPanel();
            _captionLabel = new GarvanexLabel();
            _line = new GarvanexLine();
            ((ISupportInitialize)(_topPanel)).BeginInit();
            _topPanel.SuspendLayout();
            _topFlowLayout.SuspendLayout();
            SuspendLayout();
            // 
            // _topPanel
            // 
            _topPanel.AutoSize = true;
            _topPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _topPanel.BorderStyle = BorderStyles.NoBorder;
            _topPanel.ContentImageOffset = new Point(0, 0);
            _topPanel.Controls.Add(_topFlowLayout);
            _topPanel.Dock = DockStyle.Top;
            _topPanel.Location = new Point(0, 0);
            _topPanel.Name = "_topPanel";
            _topPanel.Size = new Size(570, 50);
            _topPanel.TabIndex = 2;
            // 
            // _topFlowLayout
            // 
            _topFlowLayout.AutoSize = true;
            _topFlowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _topFlowLayout.Controls.Add(_captionLabel);
            _topFlowLayout.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelStyle2;
            _topFlowLayout.Dock = DockStyle.Fill;
            _topFlowLayout.Location = new Point(0, 0);
            _topFlowLayout.Margin = new Padding(0);
            _topFlowLayout.Name = "_topFlowLayout";
            _topFlowLayout.Padding = new Padding(10, 5, 10, 5);
            _topFlowLayout.Size = new Size(570, 50);
            _topFlowLayout.TabIndex = 0;
            // 
            // _captionLabel
            // 
            _captionLabel.GarvanexControlProperties.ControlStyle = ControlStyleKind.FlowPanelLabelStyle2;
            _captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Heading2;
            _captionLabel.Dock = DockStyle.Top;
            _captionLabel.Location = new Point(15, 10);
            _captionLabel.Margin = new Padding(5);
            _captionLabel.MinimumSize = new Size(0, 30);
            _captionLabel.Name = "_captionLabel";
            _captionLabel.Size = new Size(86, 30);
            _captionLabel.TabIndex = 0;
            _captionLabel.Text = "View caption";
            // 
            // _line
            // 
            _line.AutoSize = true;
            _line.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _line.Dock = DockStyle.Top;
            _line.LineWidth = 1;
            _line.Location = new Point(0, 50);
            _line.Margin = new Padding(0);
            _line.Name = "_line";
            _line.Orientation = Editors.Orientation.Horizontal;
            _line.Size = new Size(570, 1);
            _line.TabIndex = 3;
            // 
            // GarvanexHeading2
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(_line);
            Controls.Add(_topPanel);
            Margin = new Padding(0);
            Name = "GarvanexHeading2";
            Size = new Size(570, 127);
            ((ISupportInitialize)(_topPanel)).EndInit();
            _topPanel.ResumeLayout(false);
            _topPanel.PerformLayout();
            _topFlowLayout.ResumeLayout(false);
            _topFlowLayout.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
