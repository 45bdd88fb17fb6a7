namespace VeldeVo.ZL.Bussiness.AutoCADEdit
{
    /// <summary>
    /// 编辑CAD枚举类型
    /// </summary>
    public enum EditCADType
    {
        /// <summary>
        /// 编辑现有CAD文件
        /// </summary>
        OpenCAD,
        /// <summary>
        /// 编辑新的CAD文件
        /// </summary>
        NewCAD,
        /// <summary>
        /// 编辑CAD文件（已有配置）
        /// </summary>
        EditCAD,
        Open = OpenCAD,
        New = NewCAD,
        Edit = EditCAD,
    }
}
