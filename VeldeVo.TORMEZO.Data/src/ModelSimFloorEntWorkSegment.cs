using System;
namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// 模型楼层构件的施工段信息
    /// </summary>
    [Serializable]
    public class ModelSimFloorEntWorkSegment
    {
        public ModelSimFloorEntWorkSegment()
        { }
        #region Model
        private int _ID;
        /// <summary>
        /// Get or Set ID.
        /// ID
        /// </summary>
        /// <returns>int</returns>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _ObjID;
        /// <summary>
        /// Get or Set ObjID.
        /// </summary>
        /// <returns>int</returns>
        public int ObjID
        {
            get { return _ObjID; }
            set { _ObjID = value; }
        }

        /// <summary>
        /// SubObjID starts as an empty string, not null, for a component with no sub-object.
        /// </summary>
        private string _SubObjID = string.Empty;
        /// <summary>
        /// Get or Set SubObjID.
        /// 构件的子对象ID如构件中的窗户的ID
        /// </summary>
        /// <returns>System.String</returns>
        public string SubObjID
        {
            get { return _SubObjID; }
            set { _SubObjID = value; }
        }

        private int _WorkSegmentID;
        /// <summary>
        /// Get or Set WorkSegmentID.
        /// 施工段ID
        /// </summary>
        /// <returns>int</returns>
        public int WorkSegmentID
        {
            get { return _WorkSegmentID; }
            set { _WorkSegmentID = value; }
        }

        /// <summary>
        /// MD5 starts empty; per its summary it belongs to EntInfo, so change both together.
        /// </summary>
        private string _MD5 = string.Empty;
        /// <summary>
        /// 当前实体结构组成信息的MD5值
        /// </summary>
        public string MD5
        {
            get { return _MD5; }
            set { _MD5 = value; }
        }


        /// <summary>
        /// Tag is a plain int with no meaning fixed here.
        /// </summary>
        private int _Tag;
        /// <summary>
        /// Tag
        /// </summary>
        public int Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }
        /// <summary>
        /// EntInfo has no default and stays null until set, unlike MD5 and SubObjID.
        /// </summary>
        private byte[] _EntInfo;
        /// <summary>
        /// 当前实体的结构组合信息
        /// </summary>
        public byte[] EntInfo
        {
            get { return _EntInfo; }
            set { _EntInfo = value; }
        }
        #endregion Model
    }
}
