/*
 * Serializable record tying a ParmName/ParmValue pair and an InvalidMsg to a ComID and SubComType;
 * unset strings stay null.
 */
using System;

namespace VeldeVo.TORMEZO.Data
{
    [Serializable]
    public class ModelComParmsSetComID
    {
        public int ComID { get; set; }
        public int SubComType { get; set; }
        public string ParmName { get; set; }
        public string ParmValue { get; set; }
        public string InvalidMsg { get; set; }
    }
}
