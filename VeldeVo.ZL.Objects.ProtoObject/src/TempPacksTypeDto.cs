/*
 * Plain data pairing an integer TypeId with its TypeName; no logic.
 */
using Newtonsoft.Json;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 模板类型 用于接收
    /// </summary>
    public class TempPacksTypeDto
    {
        public int TypeId { set; get; }

        public string TypeName { set; get; }
    }
}
