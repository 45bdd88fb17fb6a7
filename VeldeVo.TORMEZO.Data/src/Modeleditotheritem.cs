using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// editotheritem: a manually added calculation item of a floor.
    /// </summary>
    [Serializable]
    public class Modeleditotheritem
    {
        public int id { get; set; }
        public int indexs { get; set; }
        public int floorid { get; set; }
        public int floorshowid { get; set; }
        public string calitemid { get; set; }
        public string calitemname { get; set; }
        public string calitemnamelistdata { get; set; }
        public int rationrow { get; set; }
        public string decode { get; set; }
        public string dename { get; set; }
        public string unit { get; set; }
        public string unitlistdata { get; set; }
        public string quantity { get; set; }
        public string transformula { get; set; }
        public string positions { get; set; }
        public string qdid { get; set; }
        public string qdname { get; set; }
        public string qdcode { get; set; }
        public string qdunit { get; set; }
        public string qdunitlistdata { get; set; }
        public string mainmode { get; set; }
        public string mainmodelistdata { get; set; }
        public byte[] itemcharacter { get; set; }
        public string variable { get; set; }
        public string ItemFeature { get; set; }
    }
}
