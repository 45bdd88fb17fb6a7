/*
 * Holds the state of a project permission settings screen: the project's id and name, the
 * candidate user lists and the permission option lists bound to it. The left-hand user list is
 * filled by one of three loaders. Two of them replace UserList from a global source, and the third
 * merges users with new friend applications into the existing list. GetProjectDetail fetches the
 * current project by its id through the project business layer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.BLL.WebApiAgency;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.ViewModel
{
    public class ProjectPowerSettingViewModel : DependencyObject
    {
        #region 绑定属性
        /// <summary>
        /// Registered as a dependency property so bound controls see a replaced collection; changes
        /// inside the collection are reported by ObservableCollection itself.
        /// </summary>
        public static readonly DependencyProperty ItemSourceProperty = DependencyProperty.Register("ItemSource", typeof(ObservableCollection<ManagementUser>), typeof(ProjectPowerSettingViewModel));
        public ObservableCollection<ManagementUser> ItemSource
        {
            get { return (ObservableCollection<ManagementUser>)GetValue(ItemSourceProperty); ; }
            set { SetValue(ItemSourceProperty, value); }
        }
        #endregion

        public Guid ProjectId { get; set; }
        public string ProjectName { get; set; }

        /// <summary>
        /// 用于对比当前是否做了勾选操作
        /// </summary>
        public List<mUserProjectExt> Power { get; set; }

        /// <summary>
        /// 所有可设置的工程权限
        /// </summary>
        public List<SelectItemModel> UserPowerSource { get; } = new List<SelectItemModel>();

        /// <summary>
        /// 所有可设置的工程权限(该权限为工程成员节点所用)
        /// </summary>
        public List<SelectItemModel> UserPowerSourceForMember { get; } = new List<SelectItemModel>();

        /// <summary>
        /// 当前选中的权限项
        /// </summary>
        public TextValueAndMajor SelectedItem { get; set; }

        public bool _myInit;

        /// <summary>
        /// 当前工程信息
        /// </summary>
        /// <returns></returns>
        public  mResult<mClientProjectExt> GetProjectDetail()
        {
            // ProjectId must be set before this call; it is sent in its string form.
            return ProjectBll.Instance.GetEntity(ProjectId.ToString());
        }

        /// <summary>
        /// 用于 左侧列表初始化
        /// </summary>
        public List<ManagementUser> UserList  =new List<ManagementUser>();

        /// <summary>
        /// 获取好友列表
        /// </summary>
        public void GetFriendList()
        {
            UserList = GlobalClientObject.FriendList;
        }
        /// <summary>
        /// 获取商家成员列表
        /// </summary>
        public void GetCompanyUserList(int coid,string cono)
        {
            UserList = GlobalClientObject.GetUserList(coid, cono);
        }
        /// <summary>
        /// 获取新的好友
        /// </summary>
        public void GetFriendApplyList(string[] diff)
        {
            // Union keeps the existing users first, drops any applicant that compares equal to one
            // already present under ManagementUser's equality, and builds a new list.
            UserList = UserList.Union(GlobalClientObject.GetFriendApplyList(diff)).ToList();
        }
    }
}
