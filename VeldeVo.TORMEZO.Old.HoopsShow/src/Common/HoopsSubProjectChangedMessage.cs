/*
 * Message payload naming the newly current sub-project as an ItemObject.
 */
namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    /// <summary>
    /// 子工程切换消息
    /// </summary>
    public class HoopsSubProjectChangedMessage
    {
        public ItemObject CurSubProject{ get; set; }
    }
}
