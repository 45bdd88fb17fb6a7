namespace VeldeVo.SoldierCourse.MainFunction.Functions.Export
{
    /// <summary>
    /// 导出excel相关接口
    /// </summary>
    interface IExport
    {
        /// <summary>
        /// 执行 导出excel
        /// </summary>
        void DoExport();
    }
}
