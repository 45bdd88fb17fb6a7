namespace VeldeVo.Common.RevitClass.ProgressControl
{
    /// <summary>
    /// 进度对话框的控制：导出窗口持有一个，进度的显示由 ProgressBarUtils 做
    /// </summary>
    public class CProgressDlg_Control
    {
    }
}
