using System;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 构件小类 扩展类
    /// </summary>
    [Serializable]
    public class mComponenttypeExt : mComponenttype
	{
	}
}
