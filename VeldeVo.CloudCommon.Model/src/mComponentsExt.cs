using System;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 构件 扩展类
    /// </summary>
    [Serializable]
    public class mComponentsExt : mComponents
	{
	}
}
