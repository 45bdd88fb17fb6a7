using System;
using System.Collections.Generic;

namespace VeldeVo.Common.Interface
{
    /// <summary>
    /// 下拉树的数据源：按父节点id取下级分类（id -> 名称）
    /// </summary>
    public interface IDropDownTree : IDisposable
    {
        Dictionary<string, string> GetChildCategory(string parentID);
    }
}
