/*
 * Lock states of a sub-project, followed by alias names for some of them.
 */
namespace VeldeVo.CloudCommon.Model
{
    public enum SubProjectLockState
    {
        UnLocked = 0, //无锁
        AutoLocked = 1,//自动锁,无需要上传任何文件和专业数据时，自动将工程锁住，同时版本BACKUP
        ManualLocked = 2, //手动锁,调用者希望版本被锁住，增加这个类型
        BothLocked = 3,  //自动+手动 锁，这种情况很少出现，即调用者要求自动锁住工程，又同时上传了文件和专业数据
        LockInvalid = 4, //锁已失效
        /// <summary>
        /// Unlocked and AllowSyn equal UnLocked (0), and Locked equals ManualLocked (2).
        /// </summary>
        Unlocked = UnLocked,
        AllowSyn = UnLocked,
        Locked = ManualLocked,
    }
}
