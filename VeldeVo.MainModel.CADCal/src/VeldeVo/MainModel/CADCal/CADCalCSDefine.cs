/*
 * Declares field-only classes that group column, beam, wall and floor data with numeric and flag
 * settings; none has methods, so every field keeps its type default (null, zero or false) until a
 * caller sets it.
 */
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using VeldeVo.Common.RevitClass;

namespace VeldeVo.MainModel.CADCal
{
    /// <summary>
    /// Extends the inherited base parameters with column settings; callers must assign the three
    /// list fields before use.
    /// </summary>
    public class ColumnTransParam : NetTwoLayerSblTypesParam
    {
        public bool IsTransNoSbl;
        public int TransType;
        public int MaxPerimeter;
        public int ScaleOutValue;
        public List<ColumnDefineNetData> ColumnDefPtrArr;
        public List<CBorder> AxisLineList;  //轴线数组(轴网转换)
        public List<ColumnDefineNetData> RelevantEntPtrArr;
    }

    /// <summary>
    /// Extends the same base with beam settings and column and wall reference lists.
    /// </summary>
    public class BeamTransParam : NetTwoLayerSblTypesParam
    {
        public int MaxUnitDist;
        public int MinBeamWidth;
        public int MaxBeamWidth;
        public int DefHeight;
        public bool IsTransNoSbl;
        public bool IsTransBeamTable;
        public int LevelBottom;
        public int LevelHeight;
        public List<RefPointEnt> ColumnArr;
        public List<RefLineEnt> WallArr;
    }


    /// <summary>
    /// Each RefOneDwg class adds a single data field to the inherited level data.
    /// </summary>
    public class RefOneDwgColumnDatas: RefLevelIdDatas
    {
        public ColumnRefData ColumnArr;
    }

    public class RefOneDwgBeamDatas: RefLevelIdDatas
    {
        public BeamRefData BeamArr;
    }

    public class RefOneDwgWallDatas: RefLevelIdDatas
    {
        public WallDoorWinRefData WallArr;
    }

    public class RefOneDwgFloorDatas: RefLevelIdDatas
    {
        /// <summary>
        /// Unlike its siblings, this field holds a list rather than one object.
        /// </summary>
        public List<BoardRefData> FloorArr;
    }

}
