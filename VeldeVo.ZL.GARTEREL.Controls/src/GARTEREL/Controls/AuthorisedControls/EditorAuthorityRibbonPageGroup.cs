/*
 * A ribbon page group whose EditorAvailable setter stores the flag and copies it to IsEnabled, so
 * false disables the group instead of hiding it.
 */
using VeldeVo.ZL.Authority;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class EditorAuthorityRibbonPageGroup : AuthorityRibbonPageGroup, IEditorAuthority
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
