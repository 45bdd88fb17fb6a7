using System;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 应用定义 扩展类
    /// </summary>
    [Serializable]
    public class mAppExt : mApp
	{
	}
}
