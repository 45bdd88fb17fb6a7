using System.Collections.Generic;
using Newtonsoft.Json;

namespace VeldeVo.Common.CloudLink.Logic
{
    /// <summary>
    /// 把JSON对象读成“属性名-值”表
    /// </summary>
    public class JSONConvertEx
    {
        public Dictionary<string, object> DeserializeObject(string json)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
        }
    }
}
