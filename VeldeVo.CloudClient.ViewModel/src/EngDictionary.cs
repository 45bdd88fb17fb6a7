/*
 * Presents one sub project as a folder whose children are that sub project's server files, which
 * the parent folder's load builds. Lock state, lock icon and tooltip all come from the wrapped sub
 * project view model, and any property change on that model re-raises the lock icon binding.
 */
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;
using VeldeVo.Log;
using System.Windows;

namespace VeldeVo.CloudClient.ViewModel
{
    /// <summary>
    /// 专业
    /// </summary>
    public class EngDictionary : OrdinaryDictionary
    {
        private SubProjectViewModel _realSubProjectViewModel;

        /// <summary>
        /// 数据模型
        /// </summary>
        public override SubProjectViewModel RealSubProjectViewModel
        {
            get
            {
                return _realSubProjectViewModel;
            }
            set
            {
                _realSubProjectViewModel = value;

                // Every property change of the wrapped model re-raises LockIconVisibility, so the
                // icon follows lock changes made elsewhere. The assigned value must not be null,
                // since the handler is attached to it.
                _realSubProjectViewModel.PropertyChanged += (a, b) => OnPropertyChanged(nameof(LockIconVisibility));
            }
        }

        /// <summary>
        /// ToolTip显示内容
        /// </summary>
        public override string ToolTipContent
        {
            get
            {
                // The wrapped tooltip is used only when both ids have values; otherwise the
                // tooltip is empty.
                if (RealSubProjectViewModel.SubProjectId.HasValue && RealSubProjectViewModel.ProjectId.HasValue)
                {
                    return RealSubProjectViewModel.ToolTipContent;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Empty so that opening this folder keeps the file children built by
        /// OrdinaryDictionary.LoadData instead of clearing and refetching them. Refresh on this
        /// folder therefore does nothing.
        /// </summary>
        public override void LoadData()
        {
            //不做任何动作
        }

        /// <summary>
        /// 是否显示上锁标志
        /// </summary>
        public override Visibility LockIconVisibility
        {
            get
            {
                // A LockState of null, 0 or below collapses the icon; any positive value, such as
                // 1 or 2, shows it.
                return this.RealSubProjectViewModel.LockState == null || this.RealSubProjectViewModel.LockState.Value <= 0 ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// 上锁状态
        /// </summary>
        /// <remarks>0开启，1上锁，2上锁不能解锁</remarks>
        public override int? LockStateValue
        {
            get { return RealSubProjectViewModel.LockState; }
            set
            {
                // The value is written through an mSubProject cast of the wrapped model, and the
                // change is raised only when the value differs.
                if (value != RealSubProjectViewModel.LockState)
                {
                    ((mSubProject)RealSubProjectViewModel).LockState = value;
                    OnPropertyChanged(nameof(LockStateValue));
                }
            }
        }

        public override int NodeType
        {
            get
            {
                // PEngManagementViewModel checks this type to disable upload inside such a folder
                // and to enable download and history when one is selected.
                return (int)BaseModel.NodeType.EngDictionary;
            }
        }
    }
}
