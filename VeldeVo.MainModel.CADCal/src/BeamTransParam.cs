/*
 * Plain data holder with no logic that extends NetTwoLayerSblTypesParam with integer width,
 * distance and level fields, two flags, and RefPointEnt and RefLineEnt lists.
 */
using System.Collections.Generic;

namespace VeldeVo.MainModel.CADCal
{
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
}
