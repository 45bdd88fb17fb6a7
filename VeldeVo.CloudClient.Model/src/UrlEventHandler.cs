using System;

namespace VeldeVo.CloudClient.Model
{
    /// <summary>
    /// 处理界面地址改变事件
    /// </summary>
    public delegate void UrlEventHandler(object sender, EventArgs e);
}
