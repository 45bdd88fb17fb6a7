/*
 * A bar check item whose EditorAvailable setter stores the flag and copies it to IsEnabled, so
 * false disables the item instead of hiding it.
 */
using VeldeVo.ZL.Authority;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class EditorAuthorityBarCheckItem : AuthorityBarCheckItem, IEditorAuthority
    {
        private bool _editorAvailable;

        #region 属性

        public bool EditorAvailable
        {
            get => _editorAvailable;
            set { _editorAvailable = value; IsEnabled = value; }
        } 
        #endregion
    }
}
