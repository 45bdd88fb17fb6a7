/*
 * A WinForms ToolStripMenuItem that carries the same authority values in plain backing fields
 * instead of dependency properties, so they cannot be data-bound; only Allow has a side effect.
 */
using System.Windows.Forms;
using VeldeVo.ZL.Authority;

namespace VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls
{
    public class AuthorityToolStripMenuItem : ToolStripMenuItem, IAuthority
    {
        #region 字段
        private string _nNodeName;
        private int _id;
        private int _parentId;
        private int _orderId;
        private string _authorityGroup;
        private bool _allow;
        private string _authorityKey;
        #endregion

        #region 属性

        public string NNodeName
        {
            get => _nNodeName;
            set => _nNodeName = value;
        }

        public int Id
        {
            get => _id;
            set => _id = value;
        }

        public int ParentId
        {
            get => _parentId;
            set => _parentId = value;
        }

        public int OrderId
        {
            get => _orderId;
            set => _orderId = value;
        }

        public string AuthorityGroup
        {
            get => _authorityGroup;
            set => _authorityGroup = value;
        }

        public bool Allow
        {
            get => _allow;
            // Allow drives Visible directly. _allow starts false, but the item keeps its default
            // visibility until Allow is assigned, and false hides it in its menu.
            set { _allow = value; Visible = value; }
        }

        public string AuthorityKey
        {
            get => _authorityKey;
            set => _authorityKey = value;
        } 
        #endregion
    }
}
