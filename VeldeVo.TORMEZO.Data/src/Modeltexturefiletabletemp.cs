using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// id	integer
    ///imgname	string
    ///imgdata	blob
    ///colordata	integer
    ///transmission	integer
    ///lighting	integer
    ///glass	blob
    ///facemove	blob
    ///cutback	blob
    ///texturetype	blob
    /// </summary>
    [Serializable]
    public class Modeltexturefiletabletemp
    {
        /// <summary>
        /// Same columns as Modeltexturefiletable, so rows can be copied field by field.
        /// </summary>
        public int id
        {
            get;
            set;
        }

        public string imgname
        {
            get;
            set;
        }

        public Byte[] imgdata
        {
            get;
            set;
        }

        /// <summary>
        /// The colour is a single int; 0 is also its unset value.
        /// </summary>
        public int colordata
        {
            get;
            set;
        }

        /// <summary>
        /// 透明度
        /// </summary>
        public int transmission
        {
            get;
            set;
        }

        /// <summary>
        /// 反光
        /// </summary>
        public int lighting
        {
            get;
            set;
        }

        /// <summary>
        /// 玻璃
        /// </summary>
        public Byte[] glass
        {
            // These blobs are null until assigned.
            get;
            set;
        }

        /// <summary>
        /// 饰面定位
        /// </summary>
        public Byte[] facemove
        {
            get;
            set;
        }

        /// <summary>
        /// 后退面刻度
        /// </summary>
        public Byte[] cutback
        {
            get;
            set;
        }

        /// <summary>
        /// 残化图集属性
        /// </summary>
        public Byte[] texturetype
        {
            get;
            set;
        }
    }
}
