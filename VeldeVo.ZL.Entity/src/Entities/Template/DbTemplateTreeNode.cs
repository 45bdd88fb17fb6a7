namespace VeldeVo.ZL.Entity.Entities.Template
{
    /// <summary>
    /// 树节点信息
    /// </summary>
    public class DbTemplateTreeNodeInfor
    {
        /// <summary>
        /// 节点ID
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 父节点ID
        /// </summary>
        public int ParentId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName { get; set; }

        /// <summary>
        /// Cell路径
        /// </summary>
        public string CellPath { get; set; }

        /// <summary>
        /// 节点ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 节点类型
        /// </summary>
        public int TypeId { get; set; }

        /// <summary>
        /// 关联数据ID
        /// </summary>
        public string DataId { get; set; }

        /// <summary>
        /// 关联类型
        /// </summary>
        public int DataType { get; set; }

        /// <summary>
        /// 特征值
        /// </summary>
        public int TraitId { get; set; }
    }

    /// <summary>
    /// 预评估工区树节点
    /// </summary>
    public class DbTemplateTreeNode : DbTemplateTreeNodeInfor
    {
        /// <summary>
        /// 是否有子集
        /// </summary>
        public bool HasChildren { get; set; }

        /// <summary>
        /// 资料包ID
        /// </summary>
        public string PackGuid { get; set; }
    }
}
