using System.Collections.Generic;
using VeldeVo.ZL.Cell.WinCell.Base;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Service
{
    /// <summary>
    /// 曝气建构筑物页面数据传输对象
    /// </summary>
    public class AerationBuildOriginalViewDto
    {
        /// <summary>
        /// 所有建构筑物
        /// </summary>
        public List<BuildOriginalViewDto> buildOriginalViewDtos { get; set; }

        /// <summary>
        /// 主曝气数
        /// </summary>
        public int AerationMainCount { get; set; }

        /// <summary>
        /// 普通曝气数
        /// </summary>
        public int AerationCommonCount { get; set; }

        /// <summary>
        /// 主曝气次数所在的位置
        /// </summary>
        public List<CellSign> AerationMainPosition { get; set; }

        /// <summary>
        /// 普通曝气次数所在的位置
        /// </summary>
        public List<CellSign> AerationCommonPosition { get; set; }

        /// <summary>
        /// 原始记录表的表头与批复单名单（生成原始记录时由 OriginalCellOper.IntegrationBuildBaseInfo(true) 填写）
        /// </summary>
        public OriginalViewDto originalViewDto { get; set; } = new OriginalViewDto();
    }
    /// <summary>
    /// One selectable record item on the aeration page; it derives from ObservableObject so that
    /// changes to IsSelected and ActOffset notify bound views, while the other properties raise no
    /// change notification.
    /// </summary>
    public class BuildOriginalViewDto : ObservableObject
    {
        /// <summary>
        /// Only these two fields back notifying properties; turning another property into a bound
        /// editable one needs its own field and a Set call.
        /// </summary>
        private bool _isSelected;
        private int _actOffset;

        /// <summary>
        /// 布置元素配置Id
        /// </summary>
        public int AssConfigId { get; set; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            // Set assigns and raises PropertyChanged only when the value differs, so setting the
            // same selection again does not notify the view.
            set { Set(ref _isSelected, value); }
        }

        /// <summary>
        /// 布置类型
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// 允许误差
        /// </summary>
        public string AllowOffset { get; set; }

        /// <summary>
        /// 最小允许误差
        /// </summary>
        public string MinOffset { get; set; }

        /// <summary>
        /// 判定条件
        /// </summary>
        public string Criterion { get; set; }

        /// <summary>
        /// 检索表达式
        /// </summary>
        public string GBExpress { get; set; }
        /// <summary>     
        /// 布置位置内容,从布置位置开始，如果是仓库时，为了显示所有仓库记录，假设分布列有30行，则第10行就返回30-10个字段
        /// </summary>
        public List<string> PositionContents { get; set; }

        /// <summary>
        /// Holds the chosen entry as plain text, separate from the PositionContents list; nothing
        /// here keeps the two consistent.
        /// </summary>
        public string SelectPositionContents { get; set; }

        /// <summary>
        /// 实际误差
        /// </summary>
        public int ActOffset
        {
            get { return _actOffset; }
            // Same rule as IsSelected: an unchanged offset raises no notification.
            set { Set(ref _actOffset, value); }
        }

        /// <summary>
        /// 实际布置行
        /// </summary>
        public int ActCellRow { get; set; }
        /// <summary>
        /// 实际布置列
        /// </summary>
        public int ActCellColoum { get; set; }
        /// <summary>
        /// 实际布置工作表
        /// </summary>
        public int ActSheet { get; set; }
        /// <summary>
        /// 项目类型
        /// </summary>
        public int ProjectType { get; set; }

        /// <summary>
        /// 是否允许修改
        /// </summary>
        public bool IsAllowModify { get; set; }

        /// <summary>
        /// 判定模式
        /// </summary>
        public JudgeCellOrignModel JudgeModel { get; set; }

        /// <summary>
        /// 是否统计报表数量
        /// </summary>
        public bool IsCountProjecs { get; set; }

        /// <summary>
        /// 原始记录判定标准
        /// </summary>
        public string OriginalMarkCriterion { get; set; }

        /// <summary>
        /// 原始记录工程名称
        /// </summary>
        public string OriginalProName { get; set; }

        /// <summary>
        /// 原始记录位置内容
        /// </summary>
        public string OriginalSelectPositionContents { get; set; }

        /// <summary>
        /// 原始记录判定标准
        /// </summary>
        public string OriginalCriterion { get; set; }

        /// <summary>
        /// 原始记录分布列
        /// </summary>
        public string OriginalColRecord { get; set; }
        /// <summary>
        /// 原始记录备注列
        /// </summary>
        public string OriginalColRemarks { get; set; }

        /// <summary>
        /// 从原始记录读取的记录内容（作为可选此类型的数据源）
        /// </summary>
        public List<string> OriginalRecords { get; set; }
        /// <summary>
        /// 页面现在编辑的数据范围的总行数 （搜索之后）
        /// </summary>
        public int CurRowCount { get; set; }
        /// <summary>
        /// 记录是否是WORD文档中的定位项
        /// </summary>
        public bool IsWordItem { get; set; }

        /// <summary>
        /// 当前值：写入原始记录时，评定项的记录格为空则填入此值
        /// </summary>
        public string CurValue { get; set; }

    }
}
