using System.Collections.Generic;

namespace VeldeVo.ZL.Library.StaticModelFactory
{
    /// <summary>
    /// 固定选项列表。各Default是DefaultList中的同一个对象，调用方按引用比较选中项。
    /// </summary>
    public static class StaticModelFactory
    {
        /// <summary>
        /// 判定配置的项目类型（DbAssConfig.ProjectType）
        /// </summary>
        public static class SetAssProjectTypeFactory
        {
            public static readonly List<ListBoxModel> DefaultList = new List<ListBoxModel>
            {
                new ListBoxModel(0, "一般项目"),
                new ListBoxModel(4, "通气泡(主)"),
                new ListBoxModel(5, "通气泡(普通)")
            };
        }
    }

    /// <summary>
    /// 行高列宽的单位：毫米（默认）、像素
    /// </summary>
    public static class SetCellAlginModelFactory
    {
        public static readonly ListBoxModel Default = new ListBoxModel(0, "毫米");
        public static readonly List<ListBoxModel> DefaultList = new List<ListBoxModel> { Default, new ListBoxModel(1, "像素") };
    }

    /// <summary>
    /// 部位生成的层次：1楼层、2轴线、3构件
    /// </summary>
    public static class AxialLayerModelFactory
    {
        public static readonly ListBoxModel DefaultFirst = new ListBoxModel(1, "楼层");
        public static readonly ListBoxModel DefaultTwo = new ListBoxModel(2, "轴线");
        public static readonly ListBoxModel DefaultThree = new ListBoxModel(3, "构件");
        public static readonly List<ListBoxModel> DefaultList = new List<ListBoxModel> { DefaultFirst, DefaultTwo, DefaultThree };
    }

    /// <summary>
    /// 楼层排序：正序（默认，从地下到地上）、逆序
    /// </summary>
    public static class FloorSortModelFactory
    {
        public static readonly ListBoxModel Default = new ListBoxModel(0, "正序");
        public static readonly List<ListBoxModel> DefaultList = new List<ListBoxModel> { Default, new ListBoxModel(1, "逆序") };
    }

    /// <summary>
    /// 楼层数字样式：阿拉伯数字（默认）、中文数字
    /// </summary>
    public static class FloorNumStyleModelFactory
    {
        public static readonly ListBoxModel Default = new ListBoxModel(0, "1,2,3");
        public static readonly List<ListBoxModel> DefaultList = new List<ListBoxModel> { Default, new ListBoxModel(1, "一,二,三") };
    }

    /// <summary>
    /// 轴线形式：横轴在前（默认）、纵轴在前
    /// </summary>
    public static class AxisStyleModelFactory
    {
        public static readonly ListBoxModel Default = new ListBoxModel(0, "A-Z,1-9");
        public static readonly List<ListBoxModel> DefaultList = new List<ListBoxModel> { Default, new ListBoxModel(1, "1-9,A-Z") };
    }
}
