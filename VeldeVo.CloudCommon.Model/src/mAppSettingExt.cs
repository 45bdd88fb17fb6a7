using System;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 服务器程序配置管理 扩展类
    /// </summary>
    [Serializable]
    public class mAppSettingExt : mAppSetting
	{
	}
}
