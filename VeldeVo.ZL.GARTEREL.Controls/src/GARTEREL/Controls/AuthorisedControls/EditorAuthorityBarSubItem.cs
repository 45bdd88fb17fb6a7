/*
 * Adds an EditorAvailable flag to the authority sub-item. Assigning the flag also enables or
 * disables the item.
 */
namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    using VeldeVo.ZL.Authority;

    public class EditorAuthorityBarSubItem : AuthorityBarSubItem, IEditorAuthority, IAuthority, INode
    {
        /// <summary>
        /// A plain field rather than a dependency property, so it cannot be a binding target.
        /// </summary>
        private bool _editorAvailable;

        public bool EditorAvailable
        {
            get
            {
                return this._editorAvailable;
            }
            set
            {
                this._editorAvailable = value;
                base.IsEnabled = value;
            }
        }
    }
}
