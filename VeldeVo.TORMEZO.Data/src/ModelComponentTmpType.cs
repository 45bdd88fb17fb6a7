using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// A component type from Config/ComType.xml, written to the temporary table ComponentTypeTmp.
    /// </summary>
    [Serializable]
    public class ModelComponentTmpType
    {
        public int MajorType { get; set; }
        public int ComType { get; set; }
        public string ComName { get; set; }
        public string DefaultCalcItem { get; set; }
        public string DefaultCalcItemID { get; set; }
    }
}
