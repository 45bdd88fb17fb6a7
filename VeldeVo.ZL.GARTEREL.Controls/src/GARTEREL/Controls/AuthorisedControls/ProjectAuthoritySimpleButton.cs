/*
 * Adds ProjectAvailable to AuthoritySimpleButton. Its setter copies the flag to IsEnabled, while
 * the inherited Allow still controls visibility on its own.
 */
using VeldeVo.ZL.Authority;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class ProjectAuthoritySimpleButton : AuthoritySimpleButton, IProjectAuthority
    {
        private bool _projectAvailable;

        #region 属性

        public bool ProjectAvailable
        {
            get => _projectAvailable;
            set { _projectAvailable = value; IsEnabled = value; }
        } 
        #endregion
    }
}
