/*
 * Provides bindable view models for sub-projects and for the model files under them.
 * SubProjectViewModel extends the sub-project record with a size string summed from a file-list
 * call, a tooltip, and a lock icon driven by LockState. GetProjectFile loads the sub-projects of a
 * project and groups them by AppId. SubSubProjectViewModel represents one model file: it takes its
 * size from ModelFile, and it reads and writes lock state on the parent assigned through
 * RealSubProjectViewModel, relaying that parent's change events as its own lock-icon change.
 * RealSubProjectViewModel must be assigned before the child's lock members are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using VeldeVo.CloudClient.BLL;
using VeldeVo.Log;
using VeldeVo.CloudClient.Model;
using System.Linq;

using VeldeVo.CloudCommon.Model;
using VeldeVo.CloudCommon;
using VeldeVo.Common;
using VeldeVo.Common.Extension;

namespace VeldeVo.CloudClient.ViewModel
{
    public class SubProjectViewModel : mClientSubProjectExt, INotifyPropertyChanged
    {
        /// <summary>
        /// For a plain sub-project, the real sub-project is the object itself, and assignments are
        /// ignored. Only the derived child keeps a separate one.
        /// </summary>
        public virtual SubProjectViewModel RealSubProjectViewModel
        {
            get
            {
                return this;
            }
            set
            {
            }
        }
        public virtual mNodeExt ModelFile { get; set; }

        public virtual void LoadData()
        {

        }

        /// <summary>
        /// Computed on each read. A business-layer call lists the sheet and IFC files of this
        /// sub-project, and their sizes are summed; for example, files of 1024 and 2048 give 3072
        /// before formatting.
        /// </summary>
        public virtual string FileSizeStr
        {
            get
            {
                if (SubProjectId.HasValue && ProjectId.HasValue)
                {
                    long? totalfilesize = 0L;
                    // The node types are passed as a comma-separated list of their integer values.
                    var files = NodeBll.Instance.GetSubProjectFiles(SubProjectId.Value, ProjectId.Value, null, $"{(int)BaseModel.NodeType.SheetFile},{(int)BaseModel.NodeType.IFCFile}");
                    foreach (var file in files)
                    {
                        totalfilesize += file.FileSize;
                    }
                    var size = "";
                    if (totalfilesize.HasValue)
                        size = FilePubfun.FileSizeShowPrecision(totalfilesize.Value);
                    return size;
                }
                else return string.Empty;
            }
        }

        /// <summary>
        /// Building the tooltip reads FileSizeStr, so each display repeats the file-list call.
        /// </summary>
        public virtual string ToolTipContent
        {
            get
            {
                if (SubProjectId.HasValue && ProjectId.HasValue)
                {
                    string uploadTime = "";
                    if (this.AddTime.HasValue) uploadTime = this.AddTime.Value.ToString("yyyy-MM-dd HH:mm");
                    return
                        $"工程名称：{SubProjectName}\r\n" +
                        $"文件大小：{FileSizeStr}\r\n" +
                        $"上传日期：{uploadTime}\r\n" +
                        $"操作者：{AddUser}";
                }
                else return "";
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The derived class overrides this with the sub-sub-project node type.
        /// </summary>
        public virtual int NodeType { get; } = (int)BaseModel.NodeType.SubProject;

        public string Name { get; set; }

        public virtual Visibility LockIconVisibility
        {
            get
            {
                // Any positive lock state shows the icon; null, zero or negative values collapse
                // it.
                if (LockState != null && LockState.Value > 0)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        public virtual int? LockStateValue
        {
            get
            {
                return LockState;
            }
            set
            {
                // Raised only when the value actually changes. It names LockIconVisibility, the
                // property that depends on LockState, rather than this property.
                if (value != this.LockState)
                {
                    this.LockState = value;
                    OnPropertyChanged("LockIconVisibility");
                }
            }
        }



        /// <summary>
        /// Returns sub-projects keyed by AppId, each converted with Cast. On any exception the
        /// error is logged and whatever was grouped so far is returned, so callers get a partial or
        /// empty dictionary rather than an exception.
        /// </summary>
        public static Dictionary<int?, List<SubProjectViewModel>> GetProjectFile(Guid? projectId)
        {
            var listProjectFile = new Dictionary<int?, List<SubProjectViewModel>>();
            try
            {
                var subProjects = SubProjectBll.Instance.GetList(new mClientSubProjectExt { ProjectId = projectId });
                foreach (var item in subProjects.Items)
                {
                    var subProject = item.Cast<SubProjectViewModel>();
                    if (item != null && listProjectFile.ContainsKey(item.AppId))
                    {
                        listProjectFile[item.AppId].Add(subProject);
                    }
                    else
                    {
                        // The first item seen for an AppId starts that key's list.
                        listProjectFile[item.AppId] = new List<SubProjectViewModel>();
                        listProjectFile[item.AppId].Add(subProject);
                    }
                }
            }
            catch (Exception exc)
            {
                PmLog.Instance.Error(typeof(ProjectBll), "Exception in GetProjectFile,Message:{0}", exc.Message);
            }
            return listProjectFile;
        }
    }


    /// <summary>
    /// Stands for one model file of a sub-project. File details come from ModelFile, while lock
    /// state lives on the sub-project held in RealSubProjectViewModel.
    /// </summary>
    public class SubSubProjectViewModel : SubProjectViewModel
    {
        public override void LoadData()
        {
        }

        private SubProjectViewModel _realSubProjectViewModel;
        public override SubProjectViewModel RealSubProjectViewModel
        {
            get
            {
                return _realSubProjectViewModel;
            }
            set
            {
                _realSubProjectViewModel = value;
                // After the parent is assigned, a property change of any name on the parent makes
                // this child raise LockIconVisibility, so the child's icon follows the parent's
                // lock.
                _realSubProjectViewModel.PropertyChanged += (a, b) => OnPropertyChanged("LockIconVisibility");
            }
        }

        public override mNodeExt ModelFile { get; set; }

        public override string FileSizeStr
        {
            get
            {
                if (ModelFile != null)
                {
                    var filesize = ModelFile.FileSize;
                    var size = "";
                    // A null FileSize compares false with >= 0, as does a negative one, so both
                    // leave the string empty.
                    if (filesize >= 0) size = FilePubfun.FileSizeShowPrecision(filesize.Value);
                    return size;
                }
                else return string.Empty;
            }
        }

        public override string ToolTipContent
        {
            get
            {
                if (ModelFile != null)
                {
                    string uploadTime = "";
                    // The upload time shown is the parent's UpdateTime, not this object's AddTime
                    // as in the base class.
                    if (RealSubProjectViewModel?.UpdateTime != null) uploadTime = this.RealSubProjectViewModel.UpdateTime.Value.ToString( "yyyy-MM-dd HH:mm");
                    return
                        $"工程名称：{RealSubProjectViewModel?.SubProjectName}\r\n" +
                        $"子工程名称:{ModelFile?.NodeAlias}\r\n" +
                        $"文件大小：{FileSizeStr}\r\n" +
                        $"上传日期：{uploadTime}\r\n" +
                        $"操作者：{RealSubProjectViewModel?.AddUser}";
                }
                else return "调试";
            }
        }

        public override Visibility LockIconVisibility
        {
            get
            {
                // Reads the parent's LockState, so RealSubProjectViewModel must be set first.
                if (RealSubProjectViewModel.LockState != null && RealSubProjectViewModel.LockState.Value > 0)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        public override int? LockStateValue
        {
            get
            {
                return RealSubProjectViewModel.LockState;
            }
            set
            {
                // Writes through to the parent, so every child sharing that parent sees the same
                // lock value.
                if (value != this.RealSubProjectViewModel.LockState)
                {
                    this.RealSubProjectViewModel.LockState = value;
                    OnPropertyChanged("LockIconVisibility");
                }
            }
        }

        string _subsubprojectname;
        /// <summary>
        /// The name comes from ModelFile's alias, so ModelFile must be set before it is read.
        /// </summary>
        public string SubSubProjectName { get { return ModelFile.NodeAlias; } set { _subsubprojectname = value; } }


        public override int NodeType { get; } = (int)BaseModel.NodeType.SubSubProject;

    }
}
