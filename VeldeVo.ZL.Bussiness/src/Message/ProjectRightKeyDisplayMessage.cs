/*
 * Carries one System.Windows.Visibility value for each project-tree action, so a sender can say in
 * a single message which actions are shown. Every property is a plain auto-property with no
 * validation and no change notification. Because Visibility.Visible is the enum's zero value, a
 * new instance left unset marks every action as visible, so the sender must set each action it
 * wants hidden to Hidden or Collapsed.
 */
using System.Windows;



namespace VeldeVo.ZL.Bussiness.Message

{
    public class ProjectRightKeyDisplayMessage

    {

        /// <summary>

        /// 显示项目资料表

        /// </summary>

        public Visibility ProjectProfile

        {

            // Visibility.Hidden keeps the element's layout space while Collapsed removes it, so
            // this choice decides whether the remaining entries close up around a hidden one.
            get;

            set;

        }



        /// <summary>

        /// 上传工程

        /// </summary>

        public Visibility UpLoadProject

        {

            get;

            set;

        }



        /// <summary>

        /// 展开节点

        /// </summary>

        public Visibility ExpandNode

        {

            get;

            set;

        }



        /// <summary>

        /// 折叠节点

        /// </summary>

        public Visibility FlodNode

        {

            // ExpandNode and FlodNode are independent values; nothing here keeps them opposite, so
            // both may be Visible, or both hidden, at the same time.
            get;

            set;

        }



        /// <summary>

        /// 搜索

        /// </summary>

        public Visibility Search

        {

            get;

            set;

        }



        /// <summary>

        /// 建表

        /// </summary>

        public Visibility BuildTable

        {

            get;

            set;

        }



        /// <summary>

        /// 删除

        /// </summary>

        public Visibility Delete

        {

            // If it is left unset, Delete stays Visible because Visible is the default of
            // Visibility, so a sender that wants to withhold deletion must set it explicitly.
            get;

            set;

        }



        /// <summary>

        /// 重命名

        /// </summary>

        public Visibility ReName

        {

            get;

            set;

        }



        /// <summary>

        /// 按照结点排序

        /// </summary>

        public Visibility OrderNumber

        {

            get;

            set;

        }



        /// <summary>

        /// 结点属性

        /// </summary>

        public Visibility NodeProperty

        {

            get;

            set;

        }



        /// <summary>

        /// 智能快速增加结点

        /// </summary>

        public Visibility QuickAdd

        {

            get;

            set;

        }



        /// <summary>

        /// 批量智能快速增加结点

        /// </summary>

        public Visibility BatchQuickAdd

        {

            get;

            set;

        }



        /// <summary>

        /// 同步表格内容

        /// </summary>

        public Visibility SynchTableConetnt

        {

            // The class implements no INotifyPropertyChanged, so changing a value after a WPF
            // binding has read it raises no notification, and the bound element keeps the old
            // value.
            get;

            set;

        }



        /// <summary>

        /// 生成检测报告

        /// </summary>

        public Visibility GenerateReportForm

        {

            get;

            set;

        }



        /// <summary>

        /// 生成其它自定义表格

        /// </summary>

        public Visibility GenerateOtherTable

        {

            get;

            set;

        }



        /// <summary>

        /// 共享表格

        /// </summary>

        public Visibility ShareTable

        {

            get;

            set;

        }



        /// <summary>

        /// 导入文件

        /// </summary>

        public Visibility ImportFile

        {

            // ImportFile is stored separately from ImportAsSameNode and ImportAsChildNode; hiding
            // it leaves those two values unchanged, so the sender sets each of them on its own.
            get;

            set;

        }



        /// <summary>

        /// 导入为同级结点

        /// </summary>

        public Visibility ImportAsSameNode

        {

            get;

            set;

        }



        /// <summary>

        /// 导入为子结点

        /// </summary>

        public Visibility ImportAsChildNode

        {

            get;

            set;

        }



        /// <summary>

        /// 导出文件

        /// </summary>

        public Visibility ExportFile

        {

            get;

            set;

        }



        /// <summary>

        /// 导入子级节点为PDF

        /// </summary>

        public Visibility ImportChildNodeAsPDF

        {

            get;

            set;

        }



        /// <summary>

        /// 添加项目资料表

        /// </summary>

        public Visibility AddMyProfile

        {

            get;

            set;

        }



        /// <summary>

        /// 另存为范本

        /// </summary>

        public Visibility SaveAsExample

        {

            get;

            set;

        }



        /// <summary>

        /// 设置审批提交

        /// </summary>

        public Visibility SetApprovalScheme

        {

            get;

            set;

        }



        /// <summary>

        /// 隐藏表格回收站

        /// </summary>

        public Visibility RecycleTable

        {

            get;

            set;

        }



        /// <summary>

        /// 添加参与工程测点数统计

        /// </summary>

        public Visibility SummaryStatic

        {

            get;

            set;

        }



        /// <summary>

        /// 添加分部工程汇总

        /// </summary>

        public Visibility DivisionSummary

        {

            get;

            set;

        }



        /// <summary>

        /// 添加分项工程汇总

        /// </summary>

        public Visibility ItemSumary

        {

            // Setters accept any Visibility, including integers cast to it that lie outside its
            // three named members, because these auto-properties check nothing.
            get;

            set;

        }
    }
}
