using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// ComParmsSetBase
    /// </summary>
    [Serializable]
    public class ModelComParmsSetBase
    {
        /// <summary>
        ///主键ID
        /// </summary>
        public int ParmID { get; set; }
        /// <summary>
        ///钢筋模式
        /// </summary>
        public int Gangjin_Mode { get; set; }
        /// <summary>
        ///UpdateMode
        /// </summary>
        public int UpdateMode { get; set; }
        /// <summary>
        ///主构件类型
        /// </summary>
        public int ParmType { get; set; }

        /// <summary>
        /// 构件类型
        /// </summary>
        public int ComType { get; set; }

        /// <summary>
        /// 子构件类型
        /// </summary>
        public int SubComType { get; set; }

        /// <summary>
        ///区分主附的名称，没意义
        /// </summary>
        public string ParmDisplayName { get; set; }
        /// <summary>
        ///属性名称
        /// </summary>
        public string ParmName { get; set; }
        /// <summary>
        ///属性默认值
        /// </summary>
        public string ParmValue { get; set; }
        /// <summary>
        ///输入类型或选项类型
        /// </summary>
        public int ProcessType { get; set; }
        /// <summary>
        ///无效值判断，满足无效值的判断定义节点为红字
        /// </summary>
        public string InvalidMsg { get; set; }
        /// <summary>
        ///0输入型   1选择型
        /// </summary>
        public int InputMode { get; set; }
        /// <summary>
        ///1隐藏  非1显示
        /// </summary>
        public int Hide { get; set; }
        /// <summary>
        ///排序值
        /// </summary>
        public int SortID { get; set; }
        /// <summary>
        ///联动树的节点
        /// </summary>      
        public int TreeNode { get; set; }
    }    
}
