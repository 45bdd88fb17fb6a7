/*
 * Holds one shared set of boolean visibility flags for the project tree's right-click menu,
 * reached through the lazily created Instance. Every property setter goes through MvvmLight's
 * ObservableObject.Set, which stores the value and raises PropertyChanged only when it differs, so
 * bound menu items update. SetMenuDisplay derives the flags from a single selected
 * ProjectTreeNode's TypeId, DataId, DataType and HasChildren. SetMenuDisplayMultiSelect switches
 * to the batch move or batch delete layout. Because the instance is shared, whichever method ran
 * last decides the state, and flags a method does not assign keep their earlier value.
 */
using VeldeVo.ZL.Service.TreeListOper;
using GalaSoft.MvvmLight;
using System;
using NodeTypes = VeldeVo.ZL.Entity.Constant.Constant.NodeType;

namespace VeldeVo.ZL.GARTEREL.Models
{


    #region 右键菜单显示数据模型
    /// <summary>
    /// 右键菜单显示模型
    /// </summary>
    public class ProjectRightKeyDisplayModel : ObservableObject
    {
        /* 构造函数前防止被实例化 */
        private ProjectRightKeyDisplayModel()
        {

        }

        /// <summary>
        /// Created on the first read of Instance and then reused; the private constructor leaves
        /// Instance as the only way to obtain an object.
        /// </summary>
        private static ProjectRightKeyDisplayModel _instance;
        /// <summary>
        /// Private monitor used only to serialise the first creation in Instance, so two threads
        /// reading Instance at once cannot each build an object.
        /// </summary>
        private static readonly object Lock = new object();

        /// <summary>
        /// 获取该类的实例
        /// </summary>
        public static ProjectRightKeyDisplayModel Instance
        {
            get
            {
                // The first null check skips the lock on every read after creation; the lock is
                // only taken while _instance may still be null.
                if (_instance == null)
                {
                    lock (Lock)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one waited; without it a second object could
                        // replace the first.
                        if (_instance == null)
                        {
                            _instance = new ProjectRightKeyDisplayModel();
                        }
                    }
                }
                return _instance;
            }
        }

        #region 属性定义
        /// <summary>
        /// 工程监理子分项快速添加菜单项
        /// </summary>
        private bool subentryQuickAddVisible;
        public bool SubentryQuickAddVisible
        {
            get { return subentryQuickAddVisible; }
            set
            {
                // Set compares with the current field value and raises PropertyChanged for this
                // name only when the value changes, so assigning the same flag again sends no
                // notification. Every other flag setter follows the same pattern.
                Set(nameof(SubentryQuickAddVisible), ref subentryQuickAddVisible, value);
            }

        }


        /// <summary>
        /// 技术资料同步菜单项
        /// </summary>
        private bool synchronismCellVisible;
        public bool SynchronismCellVisible
        {
            get { return synchronismCellVisible; }
            set
            {
                Set(nameof(SynchronismCellVisible), ref synchronismCellVisible, value);
            }

        }

        /// <summary>
        /// 施工资料创建唯一性审核编号菜单项
        /// </summary>
        private bool createdAuditCellVisible;
        public bool CreatedAuditCellVisible
        {
            get { return createdAuditCellVisible; }
            set
            {
                Set(nameof(CreatedAuditCellVisible), ref createdAuditCellVisible, value);
            }

        }

        /// <summary>
        /// 项目属性菜单项
        /// </summary>
        private bool projectprofilupdate;
        public bool ProjectProfileUpdate
        {
            get { return projectprofilupdate; }
            set
            {

                Set(nameof(ProjectProfileUpdate), ref projectprofilupdate, value);

            }
        }




        /// <summary>
        /// 项目工程新建封面菜单项
        /// </summary>
        private bool projectNewCell;
        public bool ProjectNewCell
        {
            get { return projectNewCell; }
            set
            {
                Set(nameof(ProjectNewCell), ref projectNewCell, value);
            }

        }

        /// <summary>
        /// 项目工程上传菜单项
        /// </summary>
        private bool uploadproject;
        public bool UpLoadProject
        {
            get { return uploadproject; }
            set
            {

                Set(nameof(UpLoadProject), ref uploadproject, value);

            }
        }




        /// <summary>
        /// 展开节点
        /// </summary>
        private bool expandnode;
        public bool ExpandNode
        {
            get { return expandnode; }
            set
            {

                Set(nameof(ExpandNode), ref expandnode, value);

            }

        }

        /// <summary>
        /// 折叠节点
        /// </summary>
        private bool flodnode;
        /// <summary>
        /// Spelled FlodNode; bindings must use this exact name because Set raises PropertyChanged
        /// with nameof(FlodNode), and the same holds for SynchTableConetnt and ItemSumary.
        /// </summary>
        public bool FlodNode
        {
            get { return flodnode; }
            set
            {

                Set(nameof(FlodNode), ref flodnode, value);
            }

        }

        /// <summary>
        /// 搜索
        /// </summary>
        private bool search;
        public bool Search
        {
            get { return search; }
            set
            {

                Set(nameof(Search), ref search, value);
            }

        }





        /// <summary>
        /// 新建资料菜单项
        /// </summary>
        private bool buildtable;
        /// <summary>
        /// Neither method in this class assigns BuildTable, so it keeps its default false until
        /// other code sets it; the same holds for BatchQuickAdd, SynchTableConetnt,
        /// GenerateReportForm, GenerateOtherTable, ShareTable, AddMyProfile, SetApprovalScheme,
        /// RecycleTable, DivisionSummary and ItemSumary.
        /// </summary>
        public bool BuildTable
        {
            get { return buildtable; }
            set
            {

                Set(nameof(BuildTable), ref buildtable, value);
            }

        }

        /// <summary>
        /// 删除资料菜单项
        /// </summary>
        private bool delete;
        public bool Delete
        {
            get { return delete; }
            set
            {

                Set(nameof(Delete), ref delete, value);
            }

        }

        /// <summary>
        /// 多选删除资料菜单项
        /// </summary>
        private bool deleteMultiSelect;
        public bool DeleteMultiSelect
        {
            get { return deleteMultiSelect; }
            set
            {

                Set(nameof(DeleteMultiSelect), ref deleteMultiSelect, value);
            }
        }

        /// <summary>
        /// 下移菜单项
        /// </summary>
        private bool moveDownVisible;
        public bool MoveDownVisible
        {
            get { return moveDownVisible; }
            set
            {
                Set(nameof(MoveDownVisible), ref moveDownVisible, value);
            }

        }

        /// <summary>
        /// 上移菜单项
        /// </summary>
        private bool moveUpVisible;
        public bool MoveUpVisible
        {
            get { return moveUpVisible; }
            set
            {
                Set(nameof(MoveUpVisible), ref moveUpVisible, value);
            }

        }

        /// <summary>
        /// 重命名菜单项
        /// </summary>
        private bool rename;
        public bool ReName
        {
            get { return rename; }
            set
            {

                Set(nameof(ReName), ref rename, value);
            }

        }



        /// <summary>
        /// 资料排序菜单项
        /// </summary>
        private bool ordernumber;
        public bool OrderNumber
        {
            get { return ordernumber; }
            set
            {

                Set(nameof(OrderNumber), ref ordernumber, value);
            }
        }


        /// <summary>
        /// 节点属性菜单项
        /// </summary>
        private bool nodeproperty;
        public bool NodeProperty
        {
            get { return nodeproperty; }
            set
            {
                Set(nameof(NodeProperty), ref nodeproperty, value);
            }

        }


        /// <summary>
        /// 快速添加菜单项
        /// </summary>
        private bool quickadd;
        public bool QuickAdd
        {
            get { return quickadd; }
            set
            {

                Set(nameof(QuickAdd), ref quickadd, value);

            }
        }

        /// <summary>
        /// 批量快速添加菜单项
        /// </summary>
        private bool batchquickadd;
        public bool BatchQuickAdd
        {
            get { return batchquickadd; }
            set
            {
                Set(nameof(BatchQuickAdd), ref batchquickadd, value);
            }

        }

        /// <summary>
        /// 同步至封面目录下子节点菜单项
        /// </summary>
        private bool synchtableconetnt;
        public bool SynchTableConetnt
        {
            get { return synchtableconetnt; }
            set
            {

                Set(nameof(SynchTableConetnt), ref synchtableconetnt, value);

            }
        }


        /// <summary>
        /// 生成表单资料菜单项
        /// </summary>
        private bool generatereportform;
        public bool GenerateReportForm
        {
            get { return generatereportform; }
            set
            {

                Set(nameof(GenerateReportForm), ref generatereportform, value);
            }
        }


        /// <summary>
        /// 生成其他资料菜单项
        /// </summary>
        private bool generateothertable;
        public bool GenerateOtherTable
        {
            get { return generateothertable; }
            set
            {

                Set(nameof(GenerateOtherTable), ref generateothertable, value);
            }
        }

        /// <summary>
        ///从平台下载菜单项
        /// </summary>
        private bool sharetable;
        public bool ShareTable
        {
            get { return sharetable; }
            set
            {

                Set(nameof(ShareTable), ref sharetable, value);
            }
        }



        /// <summary>
        /// 导入文件菜单项
        /// </summary>
        private bool importfile;
        public bool ImportFile
        {
            get { return importfile; }
            set
            {

                Set(nameof(ImportFile), ref importfile, value);
            }
        }


        /// <summary>
        /// 导入同级菜单项
        /// </summary>
        private bool importassamenode;
        public bool ImportAsSameNode
        {
            get { return importassamenode; }
            set
            {

                Set(nameof(ImportAsSameNode), ref importassamenode, value);
            }
        }

        /// <summary>
        /// 导入子级菜单项
        /// </summary>
        private bool importaschildnode;
        public bool ImportAsChildNode
        {
            get { return importaschildnode; }
            set
            {

                Set(nameof(ImportAsChildNode), ref importaschildnode, value);
            }
        }




        /// <summary>
        ///导出文件菜单项
        /// </summary>
        private bool exportfile;
        public bool ExportFile
        {
            get { return exportfile; }
            set
            {

                Set(nameof(ExportFile), ref exportfile, value);
            }
        }

        /// <summary>
        ///导出为PDF菜单项
        /// </summary>
        private bool exportAsPDF;
        public bool ExportAsPDF
        {
            get { return exportAsPDF; }
            set
            {

                Set(nameof(ExportAsPDF), ref exportAsPDF, value);
            }
        }

        /// <summary>
        /// 导出子节点资料为Pdf菜单项
        /// </summary>
        private bool exportChildNodeAsPdf;
        public bool ExportChildNodeAsPdf
        {
            get { return exportChildNodeAsPdf; }
            set
            {

                Set(nameof(ExportChildNodeAsPdf), ref exportChildNodeAsPdf, value);
            }
        }

        /// <summary>
        /// 安全资料汇总菜单项
        /// </summary>
        private bool safeSummaryVisible;
        public bool SafeSummaryVisible
        {
            get { return safeSummaryVisible; }
            set
            {
                Set(nameof(SafeSummaryVisible), ref safeSummaryVisible, value);
            }
        }


        private bool addmyprofile;
        public bool AddMyProfile
        {
            get { return addmyprofile; }
            set
            {

                Set(nameof(AddMyProfile), ref addmyprofile, value);
            }
        }

        private bool saveasexample;
        public bool SaveAsExample
        {
            get { return saveasexample; }
            set
            {

                Set(nameof(SaveAsExample), ref saveasexample, value);
            }
        }

        /// <summary>
        /// 设置审批流程菜单项
        /// </summary>
        private bool setapprovalscheme;
        public bool SetApprovalScheme
        {
            get
            {
                return setapprovalscheme;
            }

            set
            {
                Set(nameof(SetApprovalScheme), ref setapprovalscheme, value);
            }
        }

        /// <summary>
        /// 回收站菜单项
        /// </summary>
        private bool recycletable;
        public bool RecycleTable
        {
            get { return recycletable; }
            set
            {
                Set(nameof(RecycleTable), ref recycletable, value);
            }

        }

        /// <summary>
        /// 参数统计菜单项
        /// </summary>
        private bool summarystatic;
        public bool SummaryStatic
        {
            get { return summarystatic; }
            set
            {
                Set(nameof(SummaryStatic), ref summarystatic, value);
            }

        }

        /// <summary>
        /// 合格率统计分析菜单项
        /// </summary>
        private bool divisionsummary;
        public bool DivisionSummary
        {
            get { return divisionsummary; }
            set
            {
                Set(nameof(DivisionSummary), ref divisionsummary, value);
            }

        }

        /// <summary>
        /// 子分项统计分析菜单项
        /// </summary>
        private bool itemsumary;
        public bool ItemSumary
        {
            get { return itemsumary; }
            set
            {
                Set(nameof(ItemSumary), ref itemsumary, value);
            }

        }
        #endregion


        /// <summary>
        /// 根据被选对象设置菜单的显示
        /// </summary>
        /// <param name="node">节点数据</param>
        /// <param name="canConstructionMatchCellQuickAdd">是否支持快速添加施工记录</param>
        public void SetMenuDisplay(ProjectTreeNode node, bool canConstructionMatchCellQuickAdd)
        {
            // A null node throws a NullReferenceException here, before any flag changes. Project
            // properties show only for the three project-level types: main project, project and
            // sub-project. The same three-type test is repeated for UpLoadProject and
            // SaveAsExample, so those three flags always agree.
            ProjectProfileUpdate = (node.TypeId == NodeTypes.MainProjectNodeType || node.TypeId == NodeTypes.ProjectNodeType || node.TypeId == NodeTypes.SubProjectNodeType) ? true : false;

            UpLoadProject = (node.TypeId == NodeTypes.MainProjectNodeType || node.TypeId == NodeTypes.ProjectNodeType || node.TypeId == NodeTypes.SubProjectNodeType) ? true : false;
            // Import as child needs a node that carries no data (DataId is Guid.Empty) and is not
            // a subentry classify node; e.g. an empty non-classify node gives true, while the same
            // node with a data id gives false.
            ImportAsChildNode = (node.TypeId != NodeTypes.SubentryClassifyNode) && (node.DataId == Guid.Empty);
            // Import as sibling is hidden only for the main project node type and shown for every
            // other type, with or without data.
            ImportAsSameNode = !(node.TypeId == NodeTypes.MainProjectNodeType);
            // Export and PDF export need a data node whose DataType is 0 or 3: DataId set with
            // DataType 3 gives true for both, DataType 1 gives false, and an empty DataId gives
            // false whatever the DataType.
            ExportFile = (node.DataId != Guid.Empty) && (node.DataType == 0 || node.DataType == 3);
            ExportAsPDF = (node.DataId != Guid.Empty) && (node.DataType == 0 || node.DataType == 3);
            // A new cover is offered only on nodes without data whose type is not one of the
            // classify, collect, summary or collect-state types listed; any one of those types
            // turns it off even when the node has no data.
            ProjectNewCell = ((node.DataId == Guid.Empty)
                && (node.TypeId != NodeTypes.SubentryClassifyNode) && (node.TypeId != NodeTypes.CollectSateNode)
                && (node.TypeId != NodeTypes.CollectSateNode) && (node.TypeId != NodeTypes.SectionCollectNode) && (node.TypeId != NodeTypes.SubSectionCollectNode) && (node.TypeId != NodeTypes.SubentryCollectNode)
                && (node.TypeId != NodeTypes.GeneralSummaryNode) && (node.TypeId != NodeTypes.MainProjectSummaryNode) && (node.TypeId != NodeTypes.MainProjectCollectState) && (node.TypeId != NodeTypes.ProjectCollectState)
                && (node.TypeId != NodeTypes.SubProjectCollectState));
            

            // PDF export of children applies to a node without its own data that has children; a
            // data node or an empty leaf gives false.
            ExportChildNodeAsPdf = (node.DataId == Guid.Empty) && node.HasChildren;
            SaveAsExample = (node.TypeId == NodeTypes.MainProjectNodeType || node.TypeId == NodeTypes.ProjectNodeType || node.TypeId == NodeTypes.SubProjectNodeType) ? true : false;
          
            // Creating a unique audit number is offered on the part node and on the three collect
            // cell types only.
            CreatedAuditCellVisible = (node.TypeId == NodeTypes.ParSubentryPartNode || node.TypeId == NodeTypes.SectionCollectCellNode || node.TypeId == NodeTypes.SubSectionCollectCellNode || node.TypeId == NodeTypes.SubentryCollectCellNode);
            // Synchronising is limited to these five cell-level types; any other type hides it.
            SynchronismCellVisible = (node.TypeId == NodeTypes.ConstructionMatchCellNode || node.TypeId == NodeTypes.ParSubentryCellNode || node.TypeId == NodeTypes.CommonExampleNode || node.TypeId == NodeTypes.ParSubentrtAuditCellNode || node.TypeId == NodeTypes.ConcealmentCellNode);
            SafeSummaryVisible = node.TypeId == NodeTypes.SafeSummaryNode || node.TypeId == NodeTypes.SafeSummaryCellNode;
            // Quick add is shown for common example and part nodes, and for any node whenever the
            // caller passes canConstructionMatchCellQuickAdd as true, so that argument can switch
            // it on but never off.
            QuickAdd = ((node.TypeId == NodeTypes.CommonExampleNode || node.TypeId == NodeTypes.ParSubentryPartNode) || canConstructionMatchCellQuickAdd);
            // Subentry quick add is the counterpart for the classify node, the same type that is
            // excluded from child import and from a new cover above.
            SubentryQuickAddVisible = node.TypeId == NodeTypes.SubentryClassifyNode;
            // Must run after SafeSummaryVisible is assigned, since it reads the new value:
            // parameter statistics appear exactly when the safety summary items do not.
            SummaryStatic = !SafeSummaryVisible;

            // These general operations are shown for every single node, regardless of type or
            // data.
            Delete = true;
            ReName = true;
            Search = true;
            ExpandNode = true;
            FlodNode = true;
            OrderNumber = true;
            ImportFile = true;
            NodeProperty = true;

            // Batch delete and move up/down belong to the multi-select menu, so they are switched
            // off here in case SetMenuDisplayMultiSelect turned them on before.
            DeleteMultiSelect = false;
            MoveDownVisible = false;
            MoveUpVisible = false;
        }
        
        //批量命令菜单
        public void SetMenuDisplayMultiSelect(bool isMove)
        {
            // Hides every single-node item that SetMenuDisplay controls except ImportAsChildNode,
            // ImportAsSameNode and ExportAsPDF. This method does not touch those three, so they
            // keep the values from the last single selection.
            ProjectProfileUpdate = false;
            UpLoadProject = false;
            ExportFile = false;
            ProjectNewCell = false;
            ExportChildNodeAsPdf = false;
            SaveAsExample = false;
            CreatedAuditCellVisible = false;
            SynchronismCellVisible = false;
            SafeSummaryVisible = false;
            QuickAdd = false;
            SubentryQuickAddVisible = false;
            SummaryStatic = false;
            Delete = false;
            ReName = false;
            Search = false;
            ExpandNode = false;
            FlodNode = false;
            OrderNumber = false;
            ImportFile = false;
            NodeProperty = false;
            // Exactly one batch mode is shown: move up and down when isMove is true, otherwise
            // batch delete alone.
            if (isMove)
            {
                 //批量移动
                MoveDownVisible = true;
                MoveUpVisible = true;
                DeleteMultiSelect = false;
            }else
            {
                //批量删除
                MoveDownVisible = false;
                MoveUpVisible = false;
                DeleteMultiSelect = true;
            }
        }
    }
    #endregion
}
