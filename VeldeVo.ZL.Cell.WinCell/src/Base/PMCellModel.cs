/*
 * Holds two public constants, a small double and a paper-name string, plus an empty constructor.
 */
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Cell.WinCell.Base
{
    public class PMCellModel
    {
        public const double c_Opposite_Zero = 0.00001;
        public const string CustomPaper = "自动选纸";
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PMCellModel()
        {

        }
    }
}
