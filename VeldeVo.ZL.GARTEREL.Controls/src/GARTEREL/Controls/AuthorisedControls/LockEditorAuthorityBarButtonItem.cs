/*
 * A bar button item that is enabled only while EditorAvailable and LockAvailable are both true.
 * Each setter stores its own flag, then recomputes IsEnabled from both.
 */
using VeldeVo.ZL.Authority;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class LockEditorAuthorityBarButtonItem : AuthorityBarButtonItem, IEditorAuthority, ILockAuthority
    {
        private bool _editorAvailable;
        private bool _lockAvailable;

        #region 属性

        public bool EditorAvailable
        {
            get => _editorAvailable;
            // Both flags start false. Setting EditorAvailable to true first leaves IsEnabled false
            // until LockAvailable is also set to true.
            set { _editorAvailable = value; IsEnabled = value & _lockAvailable; }
        }

        public bool LockAvailable
        {
            get => _lockAvailable;
            set { _lockAvailable = value; IsEnabled = value & _editorAvailable; }
        } 
        #endregion
    }
}
