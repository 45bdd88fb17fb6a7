/*
 * A bar split button item whose LockAvailable setter stores the flag and copies it to IsEnabled,
 * so false disables the item instead of hiding it.
 */
using VeldeVo.ZL.Authority;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class LockAuthorityBarSplitButtonItem : AuthorityBarSplitButtonItem, ILockAuthority
    {
        private bool _lockAvailable;

        #region 属性

        public bool LockAvailable
        {
            get => _lockAvailable;
            set { _lockAvailable = value; IsEnabled = value; }
        } 
        #endregion
    }
}
