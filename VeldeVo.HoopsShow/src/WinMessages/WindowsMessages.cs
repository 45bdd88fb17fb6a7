namespace VeldeVo.TORMEZO.HoopsShow.WinMessages
{
    /// <summary>
    /// Message codes shared with the separate viewer process; each value must match what that
    /// process sends or expects, so a change here needs the same change on the other side.
    /// </summary>
    public class WindowsMessages
    {
        /// <summary>
        /// Standard Windows code for passing a block of data between processes; the payload arrives
        /// as a CopyData structure.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// 自定义消息
        /// </summary>
        public const int WM_USER = 0x400;


        /// <summary>
        /// 消息 - 关闭窗体
        /// </summary>
        public const int WM_CLOSE = 0x10;

        /// <summary>
        /// 通知模型操作
        /// </summary>
        public const int WM_USER_TESTTEST = 0x13C91;

        /// <summary>
        /// 消息 - 加载实体信息数据结束
        /// </summary>
        public const int WM_USER_LOAD3DENTINFOFINISH = 0xA48;

        /// <summary>
        /// 消息 - 动态演示状态改变
        /// </summary>
        public const int WM_ANMPLAYSTATECHANGED = 0xA4A;

        /// <summary>
        /// 消息 - 动态演示播放中
        /// </summary>
        public const int WM_ANMPLAY = 0xA4B;

        /// <summary>
        /// 消息 - 动态演示播放到指定坐标
        /// </summary>
        public const int WM_ANMPlAYLOCATION = 0xA4D;

        /// <summary>
        /// 消息 - 获得焦点
        /// </summary>
        public const int WM_SETFOCUS = 0x0007;

        /// <summary>
        /// 消息 - 失去焦点
        /// </summary>
        public const int WM_KILLFOCUS = 0x0008;
    }
}
