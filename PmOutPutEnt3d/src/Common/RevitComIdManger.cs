/*
 * Hands out a numeric component id for each pair of floor id and element id, using a table that
 * the constructor loads from the project database of a Revit document. GetComId first searches for
 * an existing row with FindComId. If none matches, it appends a row whose id is one above the
 * largest id found by FindMaxComId. An empty table starts at 103. Rows hold the id in column 0,
 * the element id in column 1 and the floor id in column 2. The constructor also sets the static
 * Instance field, so the most recently built manager is the one Instance returns.
 */
using Autodesk.Revit.DB;
using VeldeVo.MainModel.RevitControlService;
using VeldeVo.MainModel.Service;
using System.Data;

namespace PmOutPutEnt3d.Common
{
    public class RevitComIdManger
    {
        DataTable gjcomponents;
        public static RevitComIdManger Instance = null;
        public RevitComIdManger(Document doc)
        {
            if (gjcomponents == null)
            {
                gjcomponents = MainModelServerFactory.GetProjectDB(doc).GetComIdDataTable();
            }
            Instance = this;
        }

        /// <summary>
        /// Example: with rows holding ids 103 and 105, an unseen pair gets 106 and is appended, so
        /// asking for the same pair again returns 106.
        /// </summary>
        public int GetComId(string floorid, string elementId)
        {
            if (gjcomponents.Rows.Count > 0)
            {
                int comId = FindComId(floorid, elementId);
                if (comId == -1)
                {
                    comId = FindMaxComId();
                    comId++;
                    gjcomponents.Rows.Add(new object[] { comId, elementId, floorid });
                }
                return comId;
            }
            else
            {
                gjcomponents.Rows.Add(new object[] { 103, elementId, floorid });
                return 103;
            }
        }

        private int FindComId(string floorid, string elementId)
        {
            foreach (DataRow dr in gjcomponents.Rows)
            {
                // Both keys are compared as strings, and the first matching row wins.
                if (dr[1].ToString() == elementId && dr[2].ToString() == floorid)
                {
                    return (int)dr[0];
                }
            }
            return -1;
        }

        private int FindMaxComId()
        {
            // Reads row 0 without a check, so the table must be non-empty; GetComId calls this
            // only when Count is above zero.
            int maxid = (int)gjcomponents.Rows[0][0];
            foreach (DataRow dr in gjcomponents.Rows)
            {
                if (maxid < (int)dr[0])
                {
                    maxid = (int)dr[0];
                }
            }
            return maxid;
        }
    }
}
