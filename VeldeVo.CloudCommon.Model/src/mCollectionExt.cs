using System;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 模型构件收藏 扩展类
    /// </summary>
    [Serializable]
    public class mCollectionExt : mCollection
	{
	}
}
