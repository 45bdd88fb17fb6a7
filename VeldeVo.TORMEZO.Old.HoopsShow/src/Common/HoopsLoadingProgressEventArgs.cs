/*
 * Loading progress payload: current and maximum step counts plus a text line, not derived from
 * EventArgs.
 */
namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    /// <summary>
    /// hoops 进度条响应事件的参数
    /// </summary>
    public class HoopsLoadingProgressEventArgs
    {
        public int CurProgress { get; set; }
        public int MaxProgress { get; set; }

        public string Text { get; set; }

      
    }
}
