/*
 * Extends RefLevelIdDatas with one public list of BoardRefData items and no logic.
 */
using System.Collections.Generic;

namespace VeldeVo.MainModel.CADCal
{
    public class RefOneDwgFloorDatas : RefLevelIdDatas
    {
        public List<BoardRefData> FloorArr; 
    }
}
