/*
 * Extends RefLevelIdDatas with a single public WallDoorWinRefData field and no logic.
 */
namespace VeldeVo.MainModel.CADCal
{
    public class RefOneDwgWallDatas : RefLevelIdDatas
    {
        public WallDoorWinRefData WallArr;
    }
}
