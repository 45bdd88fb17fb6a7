namespace VeldeVo.ZL.Win32
{
    /// <summary>
    /// 表示与虚拟键相关的API
    /// </summary>
    public enum VirtualKey
    {
        /// <summary>
        /// This is the generic code for either shift key; the left and right codes below tell the
        /// two apart.
        /// </summary>
        VK_SHIFT = 0x10,

        // 锁定键
        VK_CAPITAL = 0x14,  // Caps Lock 键
        /// <summary>
        /// Lock keys toggle, so their on state is read from the low bit of the key state.
        /// </summary>
        VK_NUMLOCK = 0x90,  // Num Lock 键

        /// <summary>
        /// 和区分键位置相关的虚拟键
        /// 参考：https://msdn.microsoft.com/en-us/library/windows/desktop/ms646270(v=vs.85).aspx
        /// </summary>
        VK_LSHIFT = 0xA0,
        VK_RSHIFT = 0xA1,
        VK_LCONTROL = 0xA2,
        VK_RCONTROL = 0xA3,
        VK_LALT = 0xA4,
        VK_RALT = 0xA5,

        /// <summary>
        /// 低级键盘钩子处理中用到 参考：https://msdn.microsoft.com/en-us/library/windows/desktop/ms644967(v=vs.85).aspx
        /// </summary>
        LLKHF_ALTDOWN = 0x20,
    }


}
