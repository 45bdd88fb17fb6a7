/*
 * Adds EditorAvailable to AuthoritySimpleButton. Its setter copies the flag to IsEnabled, while
 * the inherited Allow still controls visibility on its own.
 */
using VeldeVo.ZL.Authority;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class EditorAuthoritySimpleButton : AuthoritySimpleButton, IEditorAuthority
    {
        private bool _editorAvailable;

        #region 属性

        public bool  EditorAvailable
        {
            get => _editorAvailable;
            set { _editorAvailable = value;IsEnabled = value; }
        } 
        #endregion
    }
}
