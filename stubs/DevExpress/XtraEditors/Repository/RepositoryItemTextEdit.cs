// Stand-in for DevExpress WinForms: settings of a text editor.
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int _maxLength;
        private char _passwordChar;
        private bool _useSystemPasswordChar;
        private string _nullValuePrompt;
        private bool _nullValuePromptShowForEmptyValue;
        private bool _useReadOnlyAppearance = true;
        private CharacterCasing _characterCasing;
        private DefaultBoolean _allowGlyphSkinning = DefaultBoolean.Default;

        public RepositoryItemTextEdit()
        {
            Mask = new MaskProperties();
            Mask.Changed += (s, e) => OnPropertiesChanged();
        }

        public event BeforeShowMenuEventHandler BeforeShowMenu;

        public override string EditorTypeName { get { return "TextEdit"; } }

        public MaskProperties Mask { get; private set; }

        public int MaxLength { get { return _maxLength; } set { _maxLength = value; OnPropertiesChanged(); } }
        /// <summary>
        /// PasswordChar here, and CharacterCasing below, are internal in this stub; DevExpress
        /// exposes both as public settings of a text editor.
        /// </summary>
        internal char PasswordChar { get { return _passwordChar; } set { _passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get { return _useSystemPasswordChar; } set { _useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public string NullValuePrompt { get { return _nullValuePrompt; } set { _nullValuePrompt = value; OnPropertiesChanged(); } }
        public bool NullValuePromptShowForEmptyValue { get { return _nullValuePromptShowForEmptyValue; } set { _nullValuePromptShowForEmptyValue = value; OnPropertiesChanged(); } }
        public bool UseReadOnlyAppearance { get { return _useReadOnlyAppearance; } set { _useReadOnlyAppearance = value; OnPropertiesChanged(); } }
        internal CharacterCasing CharacterCasing { get { return _characterCasing; } set { _characterCasing = value; OnPropertiesChanged(); } }
        public DefaultBoolean AllowGlyphSkinning { get { return _allowGlyphSkinning; } set { _allowGlyphSkinning = value; OnPropertiesChanged(); } }
        internal bool AllowNullInput { get; set; }

        internal void RaiseBeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
        {
            var handler = BeforeShowMenu;
            if (handler != null) handler(sender, e);
        }

        internal override void AssignCore(RepositoryItem item)
        {
            base.AssignCore(item);
            var source = item as RepositoryItemTextEdit;
            if (source == null) return;
            _maxLength = source._maxLength;
            _passwordChar = source._passwordChar;
            _useSystemPasswordChar = source._useSystemPasswordChar;
            _nullValuePrompt = source._nullValuePrompt;
            _nullValuePromptShowForEmptyValue = source._nullValuePromptShowForEmptyValue;
            _useReadOnlyAppearance = source._useReadOnlyAppearance;
            _characterCasing = source._characterCasing;
            _allowGlyphSkinning = source._allowGlyphSkinning;
            Mask.EditMask = source.Mask.EditMask;
            BeforeShowMenu += source.BeforeShowMenu;
        }
    }

}
