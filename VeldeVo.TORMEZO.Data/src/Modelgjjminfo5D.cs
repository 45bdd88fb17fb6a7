/*
 * Serializable row keyed by comid, cadhandle and floorid, with dingbg and dibg stored as strings.
 * Because those two values are text, numeric use needs parsing, and unset ones are null.
 */
using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// gjjminfo5d:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class Modelgjjminfo5D
    {
        public int comid
        {
            get;
            set;
        }

        public string cadhandle
        {
            get;
            set;
        }

        public int floorid
        {
            get;
            set;
        }

        public string dingbg
        {
            get;
            set;
        }

        public string dibg
        {
            get;
            set;
        }
    }
}
