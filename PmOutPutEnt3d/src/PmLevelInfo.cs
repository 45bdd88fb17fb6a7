/*
 * Holds a level's element id, floor name and height, and orders levels by ascending height.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PmOutPutEnt3d
{
    public class PmLevelInfo
    {
        public int m_ElementId;
        public string m_strFloorNamme;
        public double m_dHeight;
    }

    public class PmLevelInfoCompare : IComparer<PmLevelInfo>
    {
        /// <summary>
        /// Sorts by height, lowest first; equal heights give 0, and a null on either side returns
        /// -1.
        /// </summary>
        public int Compare(PmLevelInfo x, PmLevelInfo y)
        {
            if(x == null || y == null)
            { return -1; }

            if (x.m_dHeight > y.m_dHeight)
            {
                return 1;
            }
            if (x.m_dHeight < y.m_dHeight)
            {
                return -1;
            }
            return 0;
        }
    }
}
