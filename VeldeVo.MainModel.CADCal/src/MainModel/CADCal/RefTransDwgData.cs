/*
 * Collects everything converted from a drawing set: level table rows, grid data, per-drawing
 * column, beam, wall and floor lists, and single records for caps, piles and foundations. No
 * constructor exists, so every field starts null.
 */
using System.Collections.Generic;


namespace VeldeVo.MainModel.CADCal
{
    public class RefLevelIdDatas
    {
        public List<int> LevelIdArr;       //层表数组
    }



    public class RefTransDwgDatas
    {
        public List<RefLevelTableData> LevelDataArr;   //层表数组
        public GridRefData m_gridDatas;           //CAD轴网数 转换后的 内存数据

        public List<RefOneDwgColumnDatas> AllColumns;         //柱子数据
        public List<RefOneDwgBeamDatas> AllBeams;//梁数据
        public List<RefOneDwgWallDatas> AllWalls;//墙数据
        public List<RefOneDwgFloorDatas> AllFloors;//楼板数据

        public RefOneDwgColumnDatas CapDatas;//柱帽数据
        public RefOneDwgColumnDatas PileDatas;//桩数据
        public RefOneDwgColumnDatas FoundationDatas;//基础数据

    };


}
