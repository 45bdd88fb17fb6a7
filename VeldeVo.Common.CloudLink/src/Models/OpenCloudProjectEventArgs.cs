using System;

namespace VeldeVo.Common.CloudLink.Models
{
    /// <summary>
    /// 下载界面交给平台的命令和文件
    /// </summary>
    public class OpenCloudProjectEventArgs : EventArgs
    {
        public OpenCloudProjectEventArgs(UICommand command, string path)
        {
            Command = command;
            Path = path;
        }

        public UICommand Command { get; private set; }
        public string Path { get; private set; }
    }
}
