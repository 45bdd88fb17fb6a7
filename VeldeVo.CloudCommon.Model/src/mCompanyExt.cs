using System;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    ///  扩展类
    /// </summary>
    [Serializable]
    public class mCompanyExt : mCompany
	{
	}
}
