/*
 * Holds drawing grid data: each grid line with its name, group number and display type, and each
 * dimension with its symbols and line. Both GridRefData lists start null.
 */
using System.Collections.Generic;
using VeldeVo.Common.CADBase;


namespace VeldeVo.MainModel.CADCal
{
    public class GridCurve
    {
        public GridSymbolShowType SymbolShowType;       //类型 
        public string GridName; //名称
        public int GroupNO;   //组号

        public CBorder GridLine;     //轴线ID          
    }
    public class GridDim
    {
        public List<string> DimSymbols;             //标注ID
        public CBorder DimLine;   //指向轴线端点的线/或刚好相反 
    }
    public class GridRefData
    {
        public List<GridCurve> GridLines;            //图纸轴线两端线
        public List<GridDim> DimDatas;         //轴网文字标注
    }

}
