/*
 * Builds a tree of applications, their sub projects and one model file per revision for the
 * current project, and exposes it for binding together with a Busy flag. Construction fills
 * ItemSource with the project list for AppID and takes the first project's ID as ProjectId.
 * UserPower must be set before LoadDataAsync is called. LoadDataAsync runs LoadData on a worker
 * thread, and the finished tree replaces appList.
 */
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudClient.ViewModel;
using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;

namespace VeldeVo.CloudComponent.ViewModel
{
    public class PEngCloudViewModel : INotifyPropertyChanged
    {
        private bool _Busy;
        private ObservableCollection<foldTreeNode> _appList;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 项目列表
        /// </summary>
        public ObservableCollection<mClientProjectExt> ItemSource { get; set; }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 获取当前用户权限
        /// </summary>
        public mUserPower UserPower { get; set; }

        /// <summary>
        /// 获取当前项目ID
        /// </summary>
        public Guid ProjectId { get; set; }

        public bool Busy
        {
            get { return _Busy; }
            set
            {
                _Busy = value;
                OnPropertyChanged("Busy");
            }
        }

        /// <summary>
        /// 当前树节点下载地址
        /// </summary>
        public string downloadPath { get; set; }

        /// <summary>
        /// 当前选中可操作数据
        /// </summary>
        public mNodeExt selectedModel { get; set; }

        /// <summary>
        /// 当前软件ID
        /// </summary>
        public int? AppID { get; set; } = 0;

        /// <summary>
        /// 树目录数据
        /// </summary>
        public ObservableCollection<foldTreeNode> appList
        {
            get { return _appList; }
            set
            {
                _appList = value;
                this.OnPropertyChanged("appList");
            }
        }

        public PEngCloudViewModel()
        {
            this.LoadProjectAsync();
        }

        /// <summary>
        /// A non-zero softId narrows LoadData to that single application, while 0 behaves like the
        /// parameterless constructor.
        /// </summary>
        public PEngCloudViewModel(int softId)
        {
            this.AppID = softId;
            this.LoadProjectAsync();
        }

        /// <summary>
        /// 绑定项目
        /// </summary>
        public async void LoadProjectAsync()
        {
            // The method contains no await, so it runs to completion synchronously on the caller's
            // thread, including inside the constructors. Any exception is logged and swallowed,
            // which can leave ItemSource partly filled.
            try
            {
                // ItemSource raises no change notification, so the existing collection is cleared
                // and refilled instead of replaced. This keeps a bound view attached to the same
                // instance.
                if (ItemSource == null)
                    ItemSource = new ObservableCollection<mClientProjectExt>();
                else
                    ItemSource.Clear();

                // AppID starts at 0 and the constructors set an int, so the 230 fallback applies
                // only if a caller sets AppID to null.
                List<mClientProjectExt> projectList = ProjectBll.Instance.GetProjectList(AppID ?? 230);
                foreach (var item in projectList)
                {
                    ItemSource.Add(item);
                }

                // With no projects, ProjectId keeps its previous value, which is Guid.Empty on a
                // new instance. Otherwise the first project wins, and a null ProjectID on it
                // becomes Guid.Empty.
                if (ItemSource != null && ItemSource.Count != 0)
                {
                    ProjectId = ItemSource[0].ProjectID ?? Guid.Empty;
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(ProjectBll), ex.Message);
            }
        }

        /// <summary>
        /// Clears the old tree first, so the view shows it empty while LoadData runs on a
        /// thread-pool thread. The result is assigned after the await, on the captured context when
        /// one exists.
        /// </summary>
        public async void LoadDataAsync()
        {
            if (appList != null)
                appList.Clear();

            try
            {
                var result = await Task.Run(() => LoadData());
                this.appList = result;
            }
            catch (Exception ex)
            {
                // On failure appList stays cleared (or null), because the assignment above is
                // skipped.
                this.Busy = false;
                PmLog.Instance.Error(typeof(PEngCloudViewModel), ex.Message);
            }
        }

        /// <summary>
        /// 获取树目录
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<foldTreeNode> LoadData()
        {
            this.Busy = true;
            ObservableCollection<foldTreeNode> searchList = new ObservableCollection<foldTreeNode>();

            List<TextValueAndMajor> list = new List<TextValueAndMajor>();
            // With AppID 0, every type-0 application except SoftId 230 is listed. Otherwise only
            // the one whose SoftId equals AppID is listed.
            if (AppID == 0)
            {
                list = GlobalClientObject.Session.AppDic.FindAll(y => y.AppType == 0 && (y.SoftId != 230));
            }
            else
            {
                list = GlobalClientObject.Session.AppDic.FindAll(y => y.AppType == 0 && (y.SoftId == AppID));
            }
            
            foreach (var tv in list)
            {
                // Applications the user may not see are dropped here, so none of their sub
                // projects appear either. A null UserPower drops all of them.
                if (HasProfessional_initialization(this.UserPower, tv.SoftId))
                {
                    mNodeExt tempNode = new mNodeExt()
                    {
                        NodeID = Guid.Empty,
                        AppID = tv.SoftId,
                        AppName = tv.Text,
                        NodeName = tv.Text,
                    };

                    foldTreeNode t = new foldTreeNode(tempNode)
                    {
                        nodeName = tv.Text,
                    };

                    searchList.Add(t);
                }
            }

            //分部工程
            Dictionary<Int32?, List<SubProjectViewModel>> nodedic = SubProjectViewModel.GetProjectFile(this.ProjectId);

            // Sub projects come keyed by application ID from GetProjectFile for the current
            // ProjectId. Applications with no entry keep an empty child list.
            foreach (foldTreeNode item in searchList)
            {
                if (item.Node.AppID != null && nodedic.ContainsKey(item.Node.AppID))
                {
                    List<SubProjectViewModel> tempnode = nodedic[item.Node.AppID];

                    //分部工程数据
                    foreach (SubProjectViewModel v in tempnode)
                    {
                        mNodeExt tempNode = new mNodeExt()
                        {
                            NodeID = Guid.Empty,
                            AppID = item.Node.AppID,
                            ProjectID = v.ProjectId,
                            SubProjectID = v.SubProjectId,
                            NodeName = v.SubProjectName,
                        };

                        foldTreeNode subProjectTreeNode = new foldTreeNode(tempNode)
                        {
                            nodeName = v.SubProjectName,
                        };

                        item.childrenNode.Add(subProjectTreeNode);

                        //分部工程版本
                        Visibility adminVisibility = Visibility.Collapsed;
                        // SubProjectId.Value and ProjectId.Value throw InvalidOperationException
                        // when null. That ends the whole build, and the exception lands in
                        // LoadDataAsync's catch.
                        var ver = SubProjectRevisionBll.Instance.GetList(v.SubProjectId.Value, adminVisibility);
                        foreach (mClientSubProjectRevisionExt vc in ver)
                        {
                            //获取子节点
                            var chilist = NodeBll.Instance.GetSubProjectFiles(v.SubProjectId.Value
                                , v.ProjectId.Value
                                , vc.SubProjectRevisionId
                                , string.Format("{0},{1}", (int)eFileType.ModelFile, (int)eFileType.ProjectModelFile));

                            // The file-type filter is the two eFileType values as integers joined
                            // by a comma. A revision with no such files adds no node, and with
                            // several files only the first is shown.
                            if (chilist.Count > 0)
                            {
                                // The file node takes the revision's sub project name and is
                                // labelled 版本 plus the revision ID. For example, revision 7 gives
                                // 版本7.
                                chilist[0].SubProjectName = vc.SubProjectName;
                                string name = string.Format("版本{0}", vc.SubProjectRevisionId.ToString());
                                foldTreeNode fileTreeNode = new foldTreeNode(chilist[0])
                                {
                                    nodeName = name,
                                };

                                subProjectTreeNode.childrenNode.Add(fileTreeNode);
                            }
                        }
                    }
                }
            }

            // Busy is cleared here when the build finishes; after a failure LoadDataAsync clears it.
            this.Busy = false;
            return searchList;
        }

        /// <summary>
        /// 是否存在专业启动（针对当前用户）
        /// </summary>
        /// <param name="Power"></param>
        /// <param name="appid"></param>
        /// <returns></returns>
        public static bool HasProfessional_initialization(mUserPower Power, int? appid)
        {
            if (Power == null)
                return false;

            //个人设置的分部工程权限
            string[] strs = GlobalClientObject.SubProjectConfig.AllowUploadSubProjectType.Split('|');

            //0,全部|111,建模工程资料|123,建筑施工进度资料|229,浏览下载用1|294,机电模型资料|295,机电进度资料|299,设计变更治理资料
            for (int i = 2; i + 1 < strs.Length; i += 2)
            {
                // The permission checks sit inside the loop, so they run only when the config
                // string splits on '|' into at least four parts (i = 2 needs i + 1 < Length). With
                // fewer parts, false is returned for every user. The first pass decides the
                // result.
                string name = strs[i + 1].Trim().ToLower();

                // Project managers and super admins pass for any appid. Every other flag passes
                // only for its one listed appid.
                if (Power.isProjectManager || Power.isProjectSuperAdmin) return true;
                if (Power.isBimSgChManager && appid == 299) return true;
                if (Power.isCadTjslManager && appid == 3) return true;
                if (Power.isCadAzslManager && appid == 115) return true;
                if (Power.isBim5DSgManager && appid == 123) return true;
                if (Power.isBim5DZxManager && appid == 128) return true;
                if (Power.isBimJsjManager && appid == 295) return true;
                if (Power.isBimMbManager && appid == 294) return true;
                if (Power.isRevitAzslManager && appid == 122) return true;
            }
            // Reached when no flag matches the given appid, or when the loop body never runs.
            return false;
        }
    }
}
