/*
 * Backs a summary dialog whose six levels, XM, DW, ZDW, FB, ZFB and FX, each carry an enabled flag
 * and a checked flag that raise change notification through MvvmLight's Set. InitDefaultValue
 * reads a tree node's TypeId, enables that node's level and every level below it, checks its own
 * level and builds the NodeName caption. GetMyCheckSummaryType then turns the flags, as the view
 * has left them, into a SummaryType, and the confirm command only sets DialogResultValue to true.
 * GetSummerNode does not use the flags: it walks from a tree node to the node a summary applies
 * to, querying records through that node's ProjectMge.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Input;
using VeldeVo.ZL.Service.TreeListOper;
using AutoMapper;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Enum;
using GalaSoft.MvvmLight.Messaging;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 汇总按钮ViewModel
    /// </summary>
    public class SummaryViewModel : ViewModelBase
    {
        #region 字段属性事件

        #region 字段

        /// <summary>
        /// 汇总节点类型数组
        /// 书:1;信封:2;目录:3;卷:30;页:31;附件:489
        /// </summary>
        private int[] SummerNodeTypes;

        /// <summary>
        /// 卷、页、附件节点类型数组
        /// 信封表:510;目录表:511;文件表:512
        /// </summary>
        private int[] SummerCellNodeTypes;
        #endregion

        #region 属性

        #region 工程级

        /// <summary>
        /// 此选项是否可用
        /// </summary>
        private bool _fXIsEnabled;
        /// <summary>
        /// Enabled flags mark which levels may be chosen for the current node;
        /// GetMyCheckSummaryType counts a level only when its enabled flag is also true.
        /// </summary>
        public bool FXIsEnabled
        {
            get { return _fXIsEnabled; }
            set { Set(ref _fXIsEnabled, value); }
        }

        private bool _zFBIsEnabled;
        public bool ZFBIsEnabled
        {
            get { return _zFBIsEnabled; }
            set { Set(ref _zFBIsEnabled, value); }
        }

        private bool _fBIsEnabled;
        public bool FBIsEnabled
        {
            get { return _fBIsEnabled; }
            set { Set(ref _fBIsEnabled, value); }
        }

        private bool _zDWIsEnabled;
        public bool ZDWIsEnabled
        {
            get { return _zDWIsEnabled; }
            set { Set(ref _zDWIsEnabled, value); }
        }

        private bool _dWIsEnabled;
        public bool DWIsEnabled
        {
            get { return _dWIsEnabled; }
            set { Set(ref _dWIsEnabled, value); }
        }

        private bool _xMIsEnabled;
        public bool XMIsEnabled
        {
            get { return _xMIsEnabled; }
            set { Set(ref _xMIsEnabled, value); }
        }

        /// <summary>
        /// 此选项是否选中
        /// </summary>
        private bool _fXIsChecked;
        /// <summary>
        /// Checked flags hold the user's choice; InitDefaultValue preselects exactly one of them,
        /// and the view may change them afterwards.
        /// </summary>
        public bool FXIsChecked
        {
            get { return _fXIsChecked; }
            set { Set(ref _fXIsChecked, value); }
        }

        private bool _zFBIsChecked;
        public bool ZFBIsChecked
        {
            get { return _zFBIsChecked; }
            set { Set(ref _zFBIsChecked, value); }
        }

        private bool _fBIsChecked;
        public bool FBIsChecked
        {
            get { return _fBIsChecked; }
            set { Set(ref _fBIsChecked, value); }
        }

        private bool _zDWIsChecked;
        public bool ZDWIsChecked
        {
            get { return _zDWIsChecked; }
            set { Set(ref _zDWIsChecked, value); }
        }

        private bool _dWIsChecked;
        public bool DWIsChecked
        {
            get { return _dWIsChecked; }
            set { Set(ref _dWIsChecked, value); }
        }

        private bool _xMIsChecked;
        public bool XMIsChecked
        {
            get { return _xMIsChecked; }
            set { Set(ref _xMIsChecked, value); }
        }
        #endregion

        /// <summary>
        /// 响应返回值
        /// </summary>
        private bool? _dialogResult;
        /// <summary>
        /// Stays null until the confirm command runs; Set raises PropertyChanged only when the
        /// value actually changes.
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }

        /// <summary>
        /// 当前操作节点名称
        /// </summary>
        private string _nodeName;
        public string NodeName
        {
            get { return _nodeName; }
            set { Set(ref _nodeName, value); }
        }
        #endregion

        #region 事件

        /// <summary>
        /// 确定按钮点击事件
        /// </summary>
        public ICommand DialogResultTrueCommand { get; set; }
        #endregion

        #endregion

        #region 构造函数

        /// <summary>
        /// Both arrays are fixed here and read only by GetSummerNode.
        /// </summary>
        public SummaryViewModel()
        {
            // 汇总节点类型数组
            SummerNodeTypes = new int[] { 1, 2, 3, 30, 31, 489 };
            // 卷、页、附件节点类型数组
            SummerCellNodeTypes = new int[] { 510, 511, 512 };

            // The command has no CanExecute, so it can always run.
            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
        }
        #endregion

        #region 方法

        #region 私有方法

        /// <summary>
        /// 确定按钮点击事件
        /// </summary>
        private void DialogResultTrueClick()
        {
            // Setting this is the only effect of confirming; the flags are not read here.
            DialogResultValue = true;
        }
        #endregion

        #region 公有方法
        
        /// <summary>
        /// 获取汇总节点
        /// </summary>
        /// <param name="currentNode"></param>
        /// <returns></returns>
        public ProjectTreeNode GetSummerNode(ProjectTreeNode currentNode)
        {
            // These six types are summary nodes themselves, so the search stops at once.
            if (SummerNodeTypes.Contains(currentNode.TypeId))
            {
                return currentNode;
            }
            else 
            {
                // The parent is loaded once, before branching: the cell branch uses its TemplateId
                // and ProjectId, the type 33 branch its ProjectId, and the last branch climbs to
                // it.
                var dbParentNode = currentNode.ProjectMge.GetTreeNodeByNodeId(currentNode.ParentId);
                if (SummerCellNodeTypes.Contains(currentNode.TypeId))
                {
                    // 30 is the default and covers 510; 511 maps to 31 and 512 to 489, so a 512
                    // cell resolves to a 489 node.
                    var parentTypeId = 30;
                    if (currentNode.TypeId == 511)
                    {
                        parentTypeId = 31;
                    }
                    else if (currentNode.TypeId == 512)
                    {
                        parentTypeId = 489;
                    }
                    // The match is by the parent's template and project plus the mapped type, not
                    // by parent id; if several nodes match, the first returned is used, and a null
                    // result from Get also leads to null.
                    var dbNode = currentNode.ProjectMge.NodesMge.Get(p => p.TemplateId == dbParentNode.TemplateId && p.ProjectId == dbParentNode.ProjectId && p.TypeId == parentTypeId)?.FirstOrDefault();
                    if (dbNode != null)
                    {
                        // The matched record is reloaded by NodeId as a tree node and mapped, and
                        // the current ProjectMge is assigned so later calls on the result use the
                        // same manager.
                        var node = Mapper.Map<DbProjectTreeNode, ProjectTreeNode>(currentNode.ProjectMge.GetTreeNodeByNodeId(dbNode.NodeId));
                        node.ProjectMge = currentNode.ProjectMge;
                        return node;
                    }
                    return null;
                }
                else if (currentNode.TypeId == 33)
                {
                    // The current node's stored record is loaded by its Id as a string to read
                    // Section, SubSection and Subentry.
                    var dbCurNode = currentNode.ProjectMge.NodesMge.GetProjectNodeById(currentNode.Id.ToString());
                    // Looks for a 489 node in the same project with equal Section and Subentry;
                    // when the current SubSection is null or empty, the candidate's must be null
                    // or empty too, otherwise they must be equal.
                    var dbNode = currentNode.ProjectMge.NodesMge.Get(p => p.ProjectId == dbParentNode.ProjectId
                        && p.Section == dbCurNode.Section
                        && (string.IsNullOrEmpty(dbCurNode.SubSection) ? string.IsNullOrEmpty(p.SubSection) : p.SubSection == dbCurNode.SubSection)
                        && p.Subentry == dbCurNode.Subentry
                        && p.TypeId == 489)?.FirstOrDefault();
                    if (dbNode != null)
                    {
                        var node = Mapper.Map<DbProjectTreeNode, ProjectTreeNode>(currentNode.ProjectMge.GetTreeNodeByNodeId(dbNode.NodeId));
                        node.ProjectMge = currentNode.ProjectMge;
                        return node;
                    }
                    return null;
                }
                else
                {
                    // Any other type climbs one level and recurses with the parent, carrying
                    // ProjectMge, which the recursive call needs for its lookups; the climb ends
                    // at a summary type, a cell type or type 33.
                    var parentNode = Mapper.Map<DbProjectTreeNode, ProjectTreeNode>(dbParentNode);
                    parentNode.ProjectMge = currentNode.ProjectMge;
                    return GetSummerNode(parentNode);
                }
            }
        }

        /// <summary>
        /// 初始化按钮显示值
        /// </summary>
        /// <param name="currentNode"></param>
        public void InitDefaultValue(ProjectTreeNode currentNode)
        {
            // A null node changes nothing, so the flags and NodeName keep their previous values.
            if (currentNode != null)
            {
                string nodeName = string.Empty;
                // Every flag is cleared first so values set for an earlier node do not leak into
                // this one; both resets matter because GetMyCheckSummaryType needs a level both
                // checked and enabled.
                XMIsEnabled = DWIsEnabled = ZDWIsEnabled = FBIsEnabled = ZFBIsEnabled = FXIsEnabled = false;
                XMIsChecked = DWIsChecked = ZDWIsChecked = FBIsChecked = ZFBIsChecked = FXIsChecked = false;
                // Each type enables its own level and all lower ones and checks its own; for
                // example, type 30 enables FB, ZFB and FX and checks FB.
                if (currentNode.TypeId == 1)
                {
                    XMIsEnabled = true;
                    DWIsEnabled = true;
                    ZDWIsEnabled = true;
                    FBIsEnabled = true;
                    ZFBIsEnabled = true;
                    FXIsEnabled = true;
                    XMIsChecked = true;
                    nodeName = "工程：";
                }
                else if (currentNode.TypeId == 2)
                {
                    DWIsEnabled = true;
                    ZDWIsEnabled = true;
                    FBIsEnabled = true;
                    ZFBIsEnabled = true;
                    FXIsEnabled = true;
                    DWIsChecked = true;
                    nodeName = "工程/单位：";
                }
                else if (currentNode.TypeId == 3)
                {
                    ZDWIsEnabled = true;
                    FBIsEnabled = true;
                    ZFBIsEnabled = true;
                    FXIsEnabled = true;
                    ZDWIsChecked = true;
                    nodeName = "工程/单位/子目：";
                }
                else if (currentNode.TypeId == 30)
                {
                    FBIsEnabled = true;
                    ZFBIsEnabled = true;
                    FXIsEnabled = true;
                    FBIsChecked = true;
                    nodeName = "工程/单位/子目/分目：";
                }
                else if (currentNode.TypeId == 31)
                {
                    ZFBIsEnabled = true;
                    FXIsEnabled = true;
                    ZFBIsChecked = true;
                    nodeName = "工程/单位/子目/分目/子分目：";
                }
                else if (currentNode.TypeId == 489)
                {
                    FXIsEnabled = true;
                    FXIsChecked = true;
                    nodeName = "附件所属层次：";
                }
                else
                {
                    // Any other type leaves every level disabled and unchecked, so
                    // GetMyCheckSummaryType then returns SummaryType.Null.
                    nodeName = "所属层次：";
                }
                // The caption is the prefix chosen above followed by the node's own name.
                NodeName = nodeName + currentNode.NodeName;
            }
        }

        /// <summary>
        /// 获取用户选中的汇总类型
        /// </summary>
        /// <returns></returns>
        public SummaryType GetMyCheckSummaryType()
        {
            // Stays Null when no level is both checked and enabled.
            SummaryType summaryType = SummaryType.Null;
            // The check order runs from XM down to FX. If several options are both checked and
            // enabled, the highest level wins. An option that is checked but disabled is ignored.
            if (XMIsChecked && XMIsEnabled)
            {
                summaryType = SummaryType.XM;
            }
            else if (DWIsChecked && DWIsEnabled)
            {
                summaryType = SummaryType.DW;
            }
            else if (ZDWIsChecked && ZDWIsEnabled)
            {
                summaryType = SummaryType.ZDW;
            }
            else if (FBIsChecked && FBIsEnabled)
            {
                summaryType = SummaryType.FB;
            }
            else if (ZFBIsChecked && ZFBIsEnabled)
            {
                summaryType = SummaryType.ZFB;
            }
            else if (FXIsChecked && FXIsEnabled)
            {
                summaryType = SummaryType.FX;
            }
            return summaryType;
        }
        #endregion

        #endregion

    }
}
