/*
 * Adds a submenu of placeholder tokens to a DevExpress TextEdit's context menu and inserts the
 * chosen token at the caret. Two static maps pair each token with its menu caption. The default
 * map holds event and action fields captioned from Resources; the two-factor map holds
 * notification fields whose captions are the tokens themselves. A FieldMenu is bound to one editor
 * by Attach or Create, and on BeforeShowMenu it adds its submenu once per menu object. Detach,
 * which also runs when the editor is disposed, removes the submenu and unhooks the events.
 * FieldPopupManager also uses GetFieldMap.
 */
using System;
using System.Collections.Generic;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Properties;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;

namespace Garvanex.Infrastructure.Tools
{
    public enum FieldMenuPopupType
    {
        Default,
        TwoFactorAuth
    }

    public class FieldMenu
    {
        /// <summary>
        /// Keys are the literal tokens written into the text; values are the captions shown in the
        /// menu.
        /// </summary>
        private static readonly Dictionary<string, string> FieldMap = new Dictionary<string, string>
                                                                    {
                                                                        { "{EVENT_ID}", Resources.FieldMenu_FieldMap_EVENT_ID },
                                                                        { "{EVENT_TITLE}", Resources.FieldMenu_FieldMap_EVENT_TITLE },
                                                                        { "{EVENT_SOURCE_ID}", Resources.FieldMenu_FieldMap_EVENT_SOURCE_ID },
                                                                        { "{EVENT_SOURCE_TITLE}", Resources.FieldMenu_FieldMap_EVENT_SOURCE_TITLE },
                                                                        { "{EVENT_UTIME}", Resources.FieldMenu_FieldMap_EVENT_UTIME },
                                                                        { "{EVENT_UDATE}", Resources.FieldMenu_FieldMap_EVENT_UDATE },
                                                                        { "{EVENT_TIME}", Resources.FieldMenu_FieldMap_EVENT_TIME },
                                                                        { "{EVENT_DATE}", Resources.FieldMenu_FieldMap_EVENT_DATE },
                                                                        { "{EVENT_TIMESTAMP}", Resources.FieldMenu_FieldMap_EVENT_TIMESTAMP },
                                                                        { "{ACTION_ID}", Resources.FieldMenu_FieldMap_ACTION_ID },
                                                                        { "{ACTION_TITLE}", Resources.FieldMenu_FieldMap_ACTION_TITLE },
                                                                        { "{ACTION_TARGET_ID}", Resources.FieldMenu_FieldMap_ACTION_TARGET_ID },
                                                                        { "{ACTION_TARGET_TITLE}", Resources.FieldMenu_FieldMap_ACTION_TARGET_TITLE },
                                                                        { "{ACTION_PARAMETER_ID}", Resources.FieldMenu_FieldMap_ACTION_PARAMETER_ID },
                                                                        { "{ACTION_PARAMETER_TITLE}", Resources.FieldMenu_FieldMap_ACTION_PARAMETER_TITLE },
                                                                        { "{ADDITION_INFORMATION}", Resources.FieldMenu_FieldMap_ADDITION_INFORMATION },
                                                                        { "{VALUE}", Resources.FieldMenu_FieldMap_VALUE },
                                                                        { "{CHANNEL_RECORDING_ID}", Resources.FieldMenu_FieldMap_CHANNEL_RECORDING_ID }
                                                                    };

        private static readonly Dictionary<string, string> AuthNotificationFieldMap = new Dictionary<string, string>
                                                                    {
                                                                        { "{SESSION_ID}", "{SESSION_ID}" },
                                                                        { "{CODE}", "{CODE}" },
                                                                        { "{USER_LOGIN}", "{USER_LOGIN}" },
                                                                        { "{USER_FULLNAME}", "{USER_FULLNAME}" },
                                                                        { "{SERVER_NAME}", "{SERVER_NAME}" }
                                                                    };

        private DXPopupMenu _editorMenu;
        private DXSubMenuItem _menu;
        private TextEdit _textEdit;

        /// <summary>
        /// Returns the shared static dictionary itself, not a copy, so a caller's changes affect
        /// every menu built afterwards. An undefined enum value throws ArgumentOutOfRangeException.
        /// </summary>
        public static Dictionary<string, string> GetFieldMap(FieldMenuPopupType type = FieldMenuPopupType.Default)
        {
            switch (type)
            {
                case FieldMenuPopupType.Default: return FieldMap;
                case FieldMenuPopupType.TwoFactorAuth: return AuthNotificationFieldMap;
                default: throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        public FieldMenu(FieldMenuPopupType popupType = FieldMenuPopupType.Default)
        {
            PopupType = popupType;
        }

        public FieldMenuPopupType PopupType { get; }

        /// <summary>
        /// An instance serves a single editor: a second Attach throws InvalidOperationException
        /// until Detach clears _textEdit. The submenu is not built here but when the editor raises
        /// BeforeShowMenu.
        /// </summary>
        public void Attach([NotNull] TextEdit textEdit)
        {
            if (_textEdit != null)
            {
                throw new InvalidOperationException("The object is already attached");
            }

            _textEdit = textEdit;

            _textEdit.Properties.BeforeShowMenu += Properties_BeforeShowMenu;
            _textEdit.Disposed += _textEdit_Disposed;
        }

        public static FieldMenu Create(TextEdit textEdit, FieldMenuPopupType type = FieldMenuPopupType.Default)
        {
            var instance = new FieldMenu(type);
            instance.Attach(textEdit);
            return instance;
        }

        /// <summary>
        /// Each part runs only when its field is set, so a repeat call, or a call before any menu
        /// was shown, does nothing further. The submenu is removed from the last menu it was added
        /// to and then disposed.
        /// </summary>
        public void Detach()
        {
            if (_textEdit != null)
            {
                _textEdit.Properties.BeforeShowMenu -= Properties_BeforeShowMenu;
                _textEdit.Disposed -= _textEdit_Disposed;

                _textEdit = null;
            }

            if (_editorMenu != null)
            {
                _editorMenu.Items.Remove(_menu);

                _menu.Dispose();

                _editorMenu = null;
                _menu = null;
            }
        }

        private void _textEdit_Disposed(object sender, EventArgs e)
        {
            Detach();
        }

        private void OnFieldItemClick(object sender, EventArgs args)
        {
            var menuItem = sender as DXMenuItem;
            // The item's Tag holds the token; a non-string Tag inserts nothing.
            var value = menuItem.Tag as string ?? "";

            // The token goes in at the selection start, and any selected text stays in place. For
            // example, with Text "ab", SelectionStart 1 and token "{VALUE}", Text becomes
            // "a{VALUE}b" and the caret moves to 8, just after the token.
            var pos = _textEdit.SelectionStart;

            _textEdit.Text = _textEdit.Text.Insert(pos, value);
            _textEdit.SelectionStart = pos + value.Length;
        }

        private void Properties_BeforeShowMenu(object sender, DevExpress.XtraEditors.Controls.BeforeShowMenuEventArgs e)
        {
            // When the menu object is the one already extended, the submenu is already in it, so
            // returning avoids adding a second copy.
            if (_editorMenu == e.Menu)
            {
                return;
            }

            _editorMenu = e.Menu;

            // A new submenu is built for each new menu object, with one item per map entry
            // carrying its token in Tag. BeginGroup separates it from the editor's own items.
            _menu = new DXSubMenuItem(Resources.FieldMenu_Caption) { BeginGroup = true };
            foreach (var pair in GetFieldMap(PopupType))
            {
                _menu.Items.Add(new DXMenuItem(pair.Value, OnFieldItemClick) { Tag = pair.Key });
            }

            _editorMenu.Items.Add(_menu);
        }
    }
}
