using System;
namespace VeldeVo.ZL.PMZL.ViewModels
{
    /// <summary>
    /// Reports progress while cells are being created for a plan.
    /// </summary>
    public delegate void PlanCreateCellProgressEventHandler(Object sender, PlanCreateCellProgressEventArgs e);
}
