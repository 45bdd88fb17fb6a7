// Stand-in for the cloud platform server: the data it keeps in memory (users, projects, sub-projects, revisions, nodes, pins, QR codes, project logs, recycle bin) and the API a test uses to fill it.
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudStandInServer
{
    public class UserRecord
    {
        public Guid Id;
        public string Account;
        public string Password;
        public string TrueName;
        public int CoId;
        /// <summary>
        /// 已授权的软件号（haspower只认这里的）
        /// </summary>
        public HashSet<int> SoftIds = new HashSet<int>();
        public List<mUserCompany> Companys = new List<mUserCompany>();
    }

    public class SessionRecord
    {
        public string Token;
        public string SSOToken;
        public UserRecord User;
        public DateTime LastKeep;
    }

    public class ProjectRecord
    {
        public mClientProjectExt Info;
        public Guid RootNodeId;
    }

    public class SubProjectRecord
    {
        public mSubProjectExt Info;
        public Guid NodeId;
        public bool IsDeleted;
        public List<mSubProjectRevisionExt> Revisions = new List<mSubProjectRevisionExt>();
    }

    public class NodeRecord
    {
        public mNode Node;
        public List<mNodeRevisionExt> Revisions = new List<mNodeRevisionExt>();
    }

    /// <summary>
    /// 回收站条目：删除的节点（连同其下各级节点）或删除的子项目，还原时放回
    /// </summary>
    public class RecycleRecord
    {
        public mRecyclebinExt Item;
        public List<NodeRecord> Nodes = new List<NodeRecord>();
        public SubProjectRecord SubProject;
    }

    /// <summary>
    /// 服务端数据；所有读写在锁内进行
    /// </summary>
    public class CloudData
    {
        public readonly object Sync = new object();
        public List<UserRecord> Users { get; } = new List<UserRecord>();
        public Dictionary<string, SessionRecord> Sessions { get; } = new Dictionary<string, SessionRecord>();
        /// <summary>
        /// 单点登录票据 -> 用户
        /// </summary>
        public Dictionary<string, UserRecord> Tickets { get; } = new Dictionary<string, UserRecord>();
        public List<mApp> Apps { get; } = new List<mApp>();
        public List<ProjectRecord> Projects { get; } = new List<ProjectRecord>();
        public List<SubProjectRecord> SubProjects { get; } = new List<SubProjectRecord>();
        public List<NodeRecord> Nodes { get; } = new List<NodeRecord>();
        public Dictionary<Guid, mTempFileExt> TempFiles { get; } = new Dictionary<Guid, mTempFileExt>();
        public List<mClientModelPin> ModelPins { get; } = new List<mClientModelPin>();
        public List<mClientModelPinInfo> ModelPinInfos { get; } = new List<mClientModelPinInfo>();
        public List<mModelQRCode> QRCodes { get; } = new List<mModelQRCode>();
        public List<mModelReuseExt> ModelReuses { get; } = new List<mModelReuseExt>();
        public List<mProblem> Problems { get; } = new List<mProblem>();
        public List<mProjectLogExt> ProjectLogs { get; } = new List<mProjectLogExt>();
        public List<RecycleRecord> RecycleBin { get; } = new List<RecycleRecord>();
        private int _lastLogId;

        #region 填充数据
        public Guid AddUser(string account, string password, string trueName, params int[] softIds)
        {
            lock (Sync)
            {
                UserRecord user = new UserRecord { Id = Guid.NewGuid(), Account = account, Password = password, TrueName = trueName };
                foreach (int softId in softIds) user.SoftIds.Add(softId);
                Users.Add(user);
                return user.Id;
            }
        }

        public void GrantSoft(Guid userId, int softId)
        {
            lock (Sync) { Users.First(u => u.Id == userId).SoftIds.Add(softId); }
        }

        public void AddApp(int appId, string appName)
        {
            lock (Sync) { Apps.Add(new mApp { AppID = appId, AppName = appName, AppType = 0 }); }
        }

        /// <summary>
        /// 新项目（带根节点），memberIds为项目成员
        /// </summary>
        public Guid AddProject(string projectName, params Guid[] memberIds)
        {
            lock (Sync)
            {
                Guid projectId = Guid.NewGuid();
                mClientProjectExt info = new mClientProjectExt
                {
                    ProjectID = projectId,
                    ProjectName = projectName,
                    AddTime = DateTime.Now,
                    UpdateTime = DateTime.Now,
                    MaxSpaceSize = 10L * 1024 * 1024 * 1024,
                    UserProject = memberIds.Select(id => new mUserProjectExt { ProjectID = projectId, UserID = id }).ToList()
                };
                NodeRecord root = NewNode(new mNode { ProjectID = projectId, NodeName = projectName, NodeType = (int)eNodeType.RootNode }, null);
                Projects.Add(new ProjectRecord { Info = info, RootNodeId = root.Node.NodeID.Value });
                return projectId;
            }
        }
        #endregion

        #region 供接口使用
        public NodeRecord FindNode(Guid? nodeId)
        {
            return Nodes.FirstOrDefault(n => n.Node.NodeID == nodeId);
        }

        /// <summary>
        /// 新节点挂在parent下，NodeIDPath为各级节点Id以逗号连接
        /// </summary>
        public NodeRecord NewNode(mNode node, NodeRecord parent)
        {
            node.NodeID = node.NodeID ?? Guid.NewGuid();
            node.ParentID = parent?.Node.NodeID;
            node.NodeIDPath = parent == null ? node.NodeID.ToString() : parent.Node.NodeIDPath + "," + node.NodeID;
            node.AddTime = DateTime.Now;
            NodeRecord record = new NodeRecord { Node = node };
            Nodes.Add(record);
            return record;
        }

        /// <summary>
        /// 记一条项目日志：级别（项目/工程/文件）、操作、内容，操作人及其企业
        /// </summary>
        public void AddLog(Guid? projectId, UserRecord user, eProjectLogType type, eProjectLogSubType subType, string content)
        {
            ProjectLogs.Add(new mProjectLogExt
            {
                LogID = ++_lastLogId, LogType = (int)type, LogSubType = (int)subType, LogContent = content, LogTime = DateTime.Now,
                Creator = user.TrueName, CreatorID = user.Id.ToString(), CoId = user.CoId, ProjectID = projectId,
                ProjectName = Projects.FirstOrDefault(p => p.Info.ProjectID == projectId)?.Info.ProjectName
            });
        }

        /// <summary>
        /// 新建子项目：子项目节点挂在项目根节点下，并建第1版
        /// </summary>
        public SubProjectRecord NewSubProject(Guid projectId, string name, int? appId, UserRecord user)
        {
            ProjectRecord project = Projects.First(p => p.Info.ProjectID == projectId);
            Guid subProjectId = Guid.NewGuid();
            NodeRecord node = NewNode(new mNode { ProjectID = projectId, SubProjectID = subProjectId, NodeName = name, NodeType = (int)eNodeType.SubProjectNode, AddUser = user?.TrueName }, FindNode(project.RootNodeId));
            SubProjectRecord record = new SubProjectRecord
            {
                Info = new mSubProjectExt { SubProjectId = subProjectId, ProjectId = projectId, SubProjectName = name, AppId = appId, LockState = (int)SubProjectLockState.UnLocked, AddTime = DateTime.Now, AddUser = user?.TrueName, AddUserID = user?.Id, UpdateTime = DateTime.Now, UpdateUser = user?.TrueName },
                NodeId = node.Node.NodeID.Value
            };
            record.Revisions.Add(new mSubProjectRevisionExt { RevisionId = Guid.NewGuid(), SubProjectID = subProjectId, SubProjectName = name, SubProjectRevisionId = 1, Status = 0, UpdateUser = user?.TrueName, UpdateDate = DateTime.Now, Remark = "" });
            SubProjects.Add(record);
            return record;
        }
        #endregion
    }
}
