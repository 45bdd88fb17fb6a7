/*
 * Named integer message IDs: WM_COPYDATA is the standard Win32 data-copy message (0x4A, decimal
 * 74), and the rest are application-defined numbers from 2628 to 2637.
 */
namespace VeldeVo.TORMEZO.Old.HoopsShow.WinMessages
{
    public class WindowsMessages
    {
        public const int WM_COPYDATA = 0x4A;
        public const int WM_DRAW_WORK_SEGMENT = 2628;
        public const int WM_DEL_SEGMENT = 2630;
        public const int WM_DIVIDE_WORK_SEGMENT_RESULT = 2632;
        public const int WM_ANMPLAYSTATECHANGED = 2634;
        public const int WM_ANMPLAY = 2635;
        public const int WM_ANMPlAYLOCATION = 2637;
    }
}
