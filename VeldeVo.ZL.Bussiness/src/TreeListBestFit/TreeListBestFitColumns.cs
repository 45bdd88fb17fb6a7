using DevExpress.Xpf.Grid;

namespace VeldeVo.ZL.Bussiness.TreeListBestFit
{
    /// <summary>
    /// 内容自适应页面
    /// </summary>
    public class TreeListBestFitColumns
    {
        /// <summary>
        /// 根据内容自适应页面
        /// </summary>
        /// <param name="treeList"></param>
        public static void BestFitColumns(TreeListControl treeList)
        {
            // A null control or view is ignored instead of throwing.
            treeList?.View?.BestFitColumns();
        }
    }
}
