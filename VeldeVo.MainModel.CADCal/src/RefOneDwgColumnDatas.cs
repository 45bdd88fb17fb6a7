/*
 * Extends RefLevelIdDatas with a single public ColumnRefData field and no logic.
 */
namespace VeldeVo.MainModel.CADCal
{
    public class RefOneDwgColumnDatas : RefLevelIdDatas
    {
        public ColumnRefData ColumnArr;
    }
}
