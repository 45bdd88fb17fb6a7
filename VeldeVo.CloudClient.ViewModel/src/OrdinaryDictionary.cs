/*
 * Folder node of the project file browser. A root folder (AppID 0) lists one discipline folder for
 * each application the user may manage. A discipline folder fetches the project's sub projects,
 * grouped by application, on a worker thread and lists those of its own AppID. Each sub project
 * with several server files is wrapped in an EngDictionary. ParentDic links each folder to the one
 * that created it, PathList walks those links to build the breadcrumb, and handlers on Children
 * keep ChildrenCount and the PathList binding current.
 */
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace VeldeVo.CloudClient.ViewModel
{
    /// <summary>
    /// 文件夹
    /// </summary>
    public class OrdinaryDictionary : SubProjectViewModel, INotifyPropertyChanged
    {
        private bool _iscurrent;
        /// <summary>
        /// Set by the PathList getter, which makes it true only for the folder the path was built
        /// from.
        /// </summary>
        public bool IsCurrent
        {
            get
            {
                return _iscurrent;

            }
            set
            {
                _iscurrent = value;
                base.OnPropertyChanged(nameof(IsCurrent));
            }
        }


        public OrdinaryDictionary SearchDic { get; set; }

        public virtual int hai { get; set; }

        /// <summary>
        /// 节点ID
        /// </summary>
        public Guid? NodeID { get; set; }

        /// <summary>
        /// 项目ID
        /// </summary>
        public Guid? ProjectID { get; set; }

        /// <summary>
        /// 专业
        /// </summary>
        public int? AppID { get; set; }

        /// <summary>
        /// When true, PEngManagementViewModel does not call LoadData on opening this folder and
        /// allows neither upload nor refresh in it.
        /// </summary>
        public bool IsSearchResultDic
        {
            get
            {
                return _IsSearchResultDic;
            }
            set
            {
                _IsSearchResultDic = value;
            }
        }

        private bool _IsSearchResultDic = false;

        public override int NodeType
        {
            get
            {
                return (int)BaseModel.NodeType.OrdinaryDictionary;
            }
        }

        /// <summary>
        /// Set to the creating folder by LoadData; the chain of parents is what PathList walks.
        /// </summary>
        public OrdinaryDictionary ParentDic { get; set; }

        private string _nodename;
        public string NodeName
        {
            get { return _nodename; }
            set
            {
                _nodename = value;
                OnPropertyChanged(nameof(NodeName));
            }
        }

        /// <summary>
        /// 图标路径
        /// </summary>
        public string Icon { get; set; }

        private ObservableCollection<SubProjectViewModel> _children;
        public ObservableCollection<SubProjectViewModel> Children
        {
            get { return _children; }
            set
            {
                _children = value;
                OnPropertyChanged(nameof(Children));
            }
        }

        private bool _Busy = false;

        public bool Busy
        {
            get
            {
                return _Busy;
            }
            set
            {
                _Busy = value;
                OnPropertyChanged(nameof(Busy));
            }
        }

        
        public mUserPower Power
        {
            // Read from the global session on every access; LoadData passes it to the discipline
            // permission check.
            get { return GlobalClientObject.Session.CurrentLoginUser.UserPower; }
        }

        public OrdinaryDictionary()
        {
            _children = new ObservableCollection<SubProjectViewModel>();
            // These handlers are attached only to the collection created here, so a collection
            // assigned later through the Children setter does not update ChildrenCount or
            // PathList.
            Children.CollectionChanged += (a, b) => { ChildrenCount = Children.Count(); };
            Children.CollectionChanged += (a, b) =>
            {
                OnPropertyChanged(nameof(PathList));
            };
        }

        /// <summary>
        /// 文件夹载入文件
        /// </summary>
        public async override void LoadData()
        {

            // AppID 0 marks the root, whose children are built synchronously from the global
            // application list with no server call and no Busy state.
            if (AppID == 0)
            {
                Children.Clear();
                // Keeps applications of type 0, except the two excluded soft ids, and of those
                // only the ones HasProfessional_initialization allows for the current user's
                // power.
                GlobalClientObject.Session.AppDic
                    .FindAll(y => y.AppType == 0 && y.SoftId != 230 && y.SoftId != 235)
                .ForEach(x =>
                {
                    if (PEngManagementViewModel.HasProfessional_initialization(Power, x.SoftId))
                    {
                        // Each discipline folder shares this folder's ProjectID and starts
                        // unlocked. Its AppID is the application's SoftId, which sends it down the
                        // other branch when it is loaded.
                        var disciplineFolder = new OrdinaryDictionary()
                        {
                            NodeID = Guid.Empty,
                            AppID = x.SoftId,
                            Name = x.Text,
                            ParentDic = this,
                            ProjectID = ProjectID,
                            LockStateValue = 0,
                            LockIconVisibility = Visibility.Collapsed,
                        };
                        Children.Add(disciplineFolder);
                    }
                });
            }
            else
            {
                Busy = true;

                Children.Clear();
                var subProjectsByApp = new Dictionary<int?, List<SubProjectViewModel>>();
                try
                {
                    // GetProjectFile runs on a thread pool thread. If it throws, the folder is
                    // left empty and the method returns without raising the final Children
                    // notification.
                    await Task.Run(() => { subProjectsByApp = GetProjectFile(ProjectID); });
                }
                catch (Exception)
                {
                    Busy = false;
                    return;
                }
                // Cleared again after the await, so anything added to Children while the fetch ran
                // is discarded before the new list is built.
                Children.Clear();
                Busy = false;

                // A null AppID, or an application with no sub projects in the result, leaves the
                // folder empty.
                if (AppID != null && subProjectsByApp.ContainsKey((int)AppID))
                {
                    var files = subProjectsByApp[(int)AppID];
                    foreach (var x in files)
                    {
                        List<mNodeExt> serverFile;
                        // Queried once per sub project, outside the worker task; SubProjectId and
                        // ProjectId must both have values here.
                        serverFile = NodeBll.Instance.GetSubProjectFiles(x.SubProjectId.Value, x.ProjectId.Value, null, "101,111");
                        // Example: a sub project with three server files becomes an EngDictionary
                        // holding three SubSubProjectViewModel children. With one file it is
                        // listed directly, with that file as ModelFile. With no files it is listed
                        // with no ModelFile, except for AppID 123 or 349, which always get a
                        // folder, even an empty one.
                        if (serverFile.Count > 1 || AppID == 123 || AppID == 349)
                        {
                            // The wrapper's ProjectID is taken from the inherited ProjectId, not
                            // from this folder's ProjectID.
                            var subProjectFolder = new EngDictionary()
                            {
                                NodeID = Guid.Empty,
                                ProjectID = base.ProjectId,
                                AppID = AppID,
                                Name = x.SubProjectName,
                                ParentDic = this,
                                RealSubProjectViewModel = x
                            };
                            for (int i = 0; i < serverFile.Count; i++)
                            {
                                var fileItem = new SubSubProjectViewModel();
                                // Every file item keeps the same sub project as its
                                // RealSubProjectViewModel, so lock and ownership checks on a file
                                // resolve to that sub project.
                                fileItem.RealSubProjectViewModel = x;
                                fileItem.Name = serverFile[i].NodeAlias;
                                fileItem.ModelFile = serverFile[i];
                                subProjectFolder.Children.Add(fileItem);
                            }
                            Children.Add(subProjectFolder);
                        }
                        else
                        {
                            x.Name = x.SubProjectName;
                            // The sub project wraps itself, so code that reads
                            // RealSubProjectViewModel, such as the selection rules in
                            // PEngManagementViewModel, treats it like the wrapped case.
                            x.RealSubProjectViewModel = x;
                            if (serverFile.Count > 0)
                                x.ModelFile = serverFile[0];
                            Children.Add(x);
                        }
                    }
                }
            }
            //获取数量
            base.OnPropertyChanged(nameof(Children));
        }

        public ObservableCollection<OrdinaryDictionary> PathList
        {
            get
            {
                // Walks ParentDic from this folder up to the root, marking only the first step as
                // current, then pops the stack so the list runs root first. For root, discipline
                // and sub project folder, the result is [root, discipline, folder] and only the
                // folder is current.
                Stack<OrdinaryDictionary> st = new Stack<OrdinaryDictionary>();

                OrdinaryDictionary r = this;
                int i = 0;
                while (r != null)
                {

                    if (i == 0)
                        r.IsCurrent = true;
                    else
                        r.IsCurrent = false;
                    st.Push(r);
                    r = r.ParentDic;
                    i++;
                }
                // The same collection instance is cleared and refilled on every read; reading the
                // property also rewrites IsCurrent on every ancestor.
                _pathList.Clear();
                while (st.Any())
                {
                    _pathList.Add(st.Pop());
                }
                return _pathList;
            }
            set
            {

            }
        }

        private ObservableCollection<OrdinaryDictionary> _pathList = new ObservableCollection<OrdinaryDictionary>();

        public void Search(string str)
        {
            // Rebuilds Children from SearchDic's children, keeping those whose Name contains str
            // by a case-sensitive ordinal match; an empty str keeps them all. SearchDic must be
            // set before the call, and Name is blanked afterwards.
            Children.Clear();
            foreach (var x in SearchDic.Children)
            {
                if (x.Name.Contains(str) || str == "")
                    Children.Add(x);
            }
            Name = "";

        }



        private int _childrenCount;
        /// <summary>
        /// Kept equal to Children.Count by the constructor handler; PEngManagementViewModel reads
        /// it as a folder's initial TotalCount.
        /// </summary>
        public int ChildrenCount
        {
            get
            {
                return _childrenCount;
            }
            set
            {
                _childrenCount = value;
                OnPropertyChanged(nameof(ChildrenCount));
            }
        }

        /// <summary>
        /// 上锁状态
        /// </summary>
        /// <remarks>0开启，1上锁，2上锁不能解锁</remarks>
        public override int? LockStateValue { get; set; }
        public virtual Visibility LockIconVisibility { get; set; }
        public override string ToolTipContent
        {
            // The tooltip is the discipline label followed by this folder's Name.
            get { return "专业名称：" + this.Name; }
        }
    }
}
