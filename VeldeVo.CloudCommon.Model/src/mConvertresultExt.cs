/*
 * Adds floor name, floor id and order id to a convert result; the ids are non-nullable ints
 * defaulting to 0.
 */
using System;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 扩展类
    /// </summary>
    [Serializable]
    public class mConvertresultExt : mConvertresult
	{
        public string FloorName
        {
            get;
            set;
        }
        public int FloorId
        {
            get;
            set;
        }
        public int OrderId
        {
            get;
            set;
        }
	}
}
