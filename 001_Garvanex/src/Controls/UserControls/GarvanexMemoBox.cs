/*
 * Adds a multi-line editor to the caption-and-description layout inherited from DetailedLabel,
 * between the caption and the description. After the SetChildIndex calls, the description has
 * index 0, the editor 1 and the caption 2. The editor is created in InitializeComponent, which the
 * constructor calls, and MemoEditProperties and EditMaximumSize pass straight through to it. When
 * OverridePreferredSize is set, GetPreferredSize keeps the base height but takes the width from
 * the editor instead of the base layout.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// Многострочное поле ввода, заголовка и описания.
    /// </summary>
    public class GarvanexMemoBox : DetailedLabel
    {
        /// <summary>
        /// Контейнер компонентов.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Инициализирует новый экземпляр класса GarvanexMemoBox.
        /// </summary>
        public GarvanexMemoBox()
        {
            // After this call MemoEdit is non-null, which MemoEditProperties, EditMaximumSize and
            // GetPreferredSize rely on.
            InitializeComponent();
        }

        /// <summary>
        /// Получает редактор.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexMemoEdit MemoEdit { get; private set; }

        /// <summary>
        /// Получает свойства редактора.
        /// </summary>
        [DXCategory("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexRepositoryItemMemoEdit MemoEditProperties
        {
            get
            {
                // With Content serialization the designer writes the editor's property values
                // through this getter instead of replacing the object; MemoEdit itself is Hidden
                // and is never serialized.
                return MemoEdit.Properties;
            }
        }

        /// <summary>
        /// Gets or sets максимальный размер редактора.
        /// </summary>
        [UsedImplicitly]
        [Category("Appearance")]
        [DefaultValue("0,0")]
        public Size EditMaximumSize
        {
            get
            {
                // In WinForms a maximum of 0 means no limit, and GetPreferredSize also treats a
                // width of 0 as unset.
                return MemoEdit.MaximumSize;
            }
            set
            {
                MemoEdit.MaximumSize = value;
            }
        }

        /// <summary>
        /// Gets or sets значение, указывающее, нужно ли переопределить поведение базового PreferredSize.
        /// </summary>
        [UsedImplicitly]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool OverridePreferredSize { get; set; }

        /// <summary>
        /// Receives размер предпочитаемого размера контрола.
        /// </summary>
        /// <param name="proposedSize">Предпочитаемый размер.</param>
        /// <returns>Размер контрола.</returns>
        public override Size GetPreferredSize(Size proposedSize)
        {
            // With the flag off, the base layout alone decides both dimensions.
            if (!OverridePreferredSize)
            {
                return base.GetPreferredSize(proposedSize);
            }

            var baseSize = base.GetPreferredSize(proposedSize);
            // An explicit maximum width wins; without one, the editor's own preferred width for an
            // empty, unconstrained proposal is used.
            int maxWidth = MemoEdit.MaximumSize.Width == 0 ? MemoEdit.GetPreferredSize(new Size()).Width : MemoEdit.MaximumSize.Width;

            if (maxWidth == 0)
            {
                // Fallback when both sources give 0. Example: no maximum, a preferred width of 0
                // and Padding of 10 on each side give 380 + 20 = 400.
                maxWidth = 380;
            }

            // The control's horizontal padding is added on top of the editor width; for example, a
            // maximum width of 300 with Padding.Horizontal 8 yields 308.
            maxWidth += Padding.Horizontal;

            // Height always comes from the base calculation, whatever the width source.
            return new Size(maxWidth, baseSize.Height);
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
            components = new Container();
            MemoEdit = new GarvanexMemoEdit();
            ((ISupportInitialize)(MemoEdit.Properties)).BeginInit();
            SuspendLayout();
            // 
            // _descriptionLabel
            // 
            _descriptionLabel.GarvanexControlProperties.ControlStyle = ControlStyleKind.Default;
            _descriptionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Style.DescriptionGray;
            _descriptionLabel.Location = new Point(0, 60);
            _descriptionLabel.Size = new Size(534, 17);
            // 
            // _captionLabel
            // 
            _captionLabel.GarvanexControlProperties.ControlStyle = ControlStyleKind.DefaultEditor;
            _captionLabel.GarvanexControlProperties.UiStyleConrtollerStyle = Style.EditorCaption;
            _captionLabel.Size = new Size(80, 30);
            // 
            // MemoEdit
            // 
            MemoEdit.GarvanexControlProperties.ControlStyle = ControlStyleKind.Default;
            MemoEdit.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Editor;
            MemoEdit.Dock = DockStyle.Top;
            MemoEdit.Location = new Point(0, 30);
            MemoEdit.Name = "MemoEdit";
            MemoEdit.Size = new Size(534, 30);
            MemoEdit.TabIndex = 12;
            // 
            // GarvanexMemoBox
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(MemoEdit);
            Name = "GarvanexMemoBox";
            Size = new Size(534, 99);
            Controls.SetChildIndex(_captionLabel, 0);
            Controls.SetChildIndex(MemoEdit, 0);
            Controls.SetChildIndex(_descriptionLabel, 0);
            ((ISupportInitialize)(MemoEdit.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
