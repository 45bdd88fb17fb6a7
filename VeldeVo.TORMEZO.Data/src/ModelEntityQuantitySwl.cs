using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// EntityQuantitySwl: a quantity of a component (ComID/Handle) for one calculation item.
    /// </summary>
    [Serializable]
    public class ModelEntityQuantitySwl
    {
        public int ComID { get; set; }
        public string Handle { get; set; }
        public string CalItemID { get; set; }
        public string CalItemName { get; set; }
        public string Positions { get; set; }
        public string QddeID { get; set; }
        public string QddeName { get; set; }
        public string Unit { get; set; }
        public string Quantity { get; set; }
        public int MainMode { get; set; }
        public string WorkSeg { get; set; }
        public string xmtz { get; set; }
        public string FamilyName { get; set; }
    }
}
