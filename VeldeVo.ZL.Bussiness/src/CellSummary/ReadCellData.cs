/*
 * Entry points that gather summary rows from project nodes. Each method checks its inputs, hands
 * the node array to a worker built around the project manager, and returns the rows sorted by Id.
 * A null project manager or node array gives an empty list, while a null result from the worker is
 * passed back as null.
 */
using System.Collections.Generic;
using VeldeVo.ZL.Entity.Entities.Project;
using System.Windows.Forms;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using System.Linq;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Bussiness.ConfigOper;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// 多线程读表格中的汇总单元格
    /// </summary>
    public class ReadCellData
    {
        /// <summary>
        /// 获取检测项属性汇总数据
        /// </summary>
        /// <param name="ProjectMge"></param>
        /// <param name="parSubentryNodes"></param>
        /// <returns></returns>
        public List<SummaryParSubentryModel> GetParSubentryModelList(IProjectMge ProjectMge,DbProjectNodes[] parSubentryNodes)
        {
            List<SummaryParSubentryModel> allParSubentry = new List<SummaryParSubentryModel>();

            if (ProjectMge != null && parSubentryNodes != null)
            {
                ThreadParSubentry thread = new ThreadParSubentry(ProjectMge);

                // Batch data is loaded right before the read and cleared right after it,
                // bracketing only this call. GetSubentryModelList does no such loading.
                StaticCommon.ReflashDirBatchDelayed();
                DelayedLoad.InitBatchDatas(ProjectMge);
                allParSubentry = thread.DoParSubentryReadCellExt(parSubentryNodes);
                DelayedLoad.ClearBatchDatas();
            }

            if (allParSubentry == null)
            {
                return null;
            }
            else
            {
                // OrderBy is stable, so rows with equal Id keep the worker's order. Ids 3, 1, 2
                // come back as 1, 2, 3.
                return allParSubentry.OrderBy(m => m.Id).ToList();
            }
        }


        /// <summary>
        /// 获取检测项属性汇总数据
        /// </summary>
        /// <param name="ProjectMge"></param>
        /// <param name="subentrySummaryCellNodes"></param>
        /// <param name="subSectionNodeName"></param>
        /// <returns></returns>
        public List<SummarySubentryModel> GetSubentryModelList(IProjectMge ProjectMge, DbProjectNodes[] subentrySummaryCellNodes, string subSectionNodeName)
        {
            List<SummarySubentryModel> allSubentry = new List<SummarySubentryModel>();

            if (ProjectMge != null && subentrySummaryCellNodes != null)
            {
                ThreadSubentry thread = new ThreadSubentry(ProjectMge);
                // subSectionNodeName goes to the worker unchanged. No batch refresh or batch data
                // setup happens on this path.
                allSubentry = thread.DoSubentryReadCellExt(subentrySummaryCellNodes,subSectionNodeName);
            }

            if (allSubentry == null)
            {
                return null;
            }
            else
            {
                // Sorting copies into a new list, so callers never receive the worker's own list
                // instance.
                return allSubentry.OrderBy(m => m.Id).ToList();
            }
        }
    }
}
