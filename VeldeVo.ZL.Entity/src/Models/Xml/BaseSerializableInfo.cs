using System;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Entity.Models.Xml
{
    /// <summary>
    ///   <para>需要序列化和反序列化XML的实体对应类基类</para>
    /// </summary>
    [Serializable]
    public class BaseSerializableInfo
    {
    }
}
