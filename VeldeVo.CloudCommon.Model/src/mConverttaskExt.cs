/*
 * An empty serializable subclass, so it carries exactly mConverttask's properties.
 */
using System;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    [Serializable]
    public class mConverttaskExt : mConverttask
	{
	}
}
