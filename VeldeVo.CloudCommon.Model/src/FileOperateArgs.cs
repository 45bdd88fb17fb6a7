using System;

namespace VeldeVo.CloudCommon.Model
{
    /*********************/
    /***文件操作事件处理*/
    /*********************/
    //文件操作进度事件
    [Serializable]
    public delegate void FileOperateProgressHandle(object sender, PmFileOperateEventArgs e);
    //文件操作结果事件
    [Serializable]
    public delegate void FileOperateResultHandle(object sender, PmFileOperateResultArgs e);
}
