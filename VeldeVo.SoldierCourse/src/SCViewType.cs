using System;

namespace VeldeVo.SoldierCourse
{
    public enum SCViewType
    {
        /// <summary>
        /// ViewMain is value 0 and so the default state.
        /// </summary>
        ViewMain,
        CloseMain,
        Closing,
        /// <summary>
        /// 异虚像府放回的时候才会用到这个状态，用于判断鼠标事件传递到了异虚线府
        /// </summary>
        Closed,
        PickWall
    }
    //接口用
    /// <summary>
    /// 标识 接口 传递的类
    /// </summary>
    public interface VLSerializable
    {
        /// <summary>
        /// Returns whether the data string could be loaded; ToData should give a string this method
        /// accepts.
        /// </summary>
        bool LoadData(string data);

        String ToData();
    }
}
