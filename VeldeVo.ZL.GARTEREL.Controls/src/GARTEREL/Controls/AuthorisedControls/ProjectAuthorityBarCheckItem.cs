/*
 * A bar check item whose ProjectAvailable setter stores the flag and copies it to IsEnabled, so
 * false disables the item instead of hiding it.
 */
using VeldeVo.ZL.Authority;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class ProjectAuthorityBarCheckItem : AuthorityBarCheckItem, IProjectAuthority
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
