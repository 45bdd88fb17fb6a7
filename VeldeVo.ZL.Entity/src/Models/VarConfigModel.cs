namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 变量配置数据模型
    /// </summary>
    public class VarConfigModel
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public int OrderNumber { get; set; }
        /// <summary>
        /// 变量名
        /// </summary>
        public string VarName { get; set; }
        /// <summary>
        /// 变量值
        /// </summary>
        public string VarValue { get; set; }
        /// <summary>
        /// 对应行号
        /// </summary>
        public int Row { get; set; }
        /// <summary>
        /// 对应列號
        /// </summary>
        public int Coloum { get; set; }
        /// <summary>
        /// 对应Sheet页码
        /// </summary>
        public int Sheet { get; set; }
        /// <summary>
        /// 描述预留
        /// </summary>
        public string Descript { get; set; }
        /// <summary>
        /// 特征码
        /// </summary>
        public string CellSigns { get; set; }
    }

    /// <summary>
    /// 变量配置界面显示数据模型
    /// </summary>
    public class VarConfigViewModel : VarConfigModel
    {
        /// <summary>
        /// 视图显示的列号
        /// </summary>
        public string ViewColoum { get; set; }
    }
}
