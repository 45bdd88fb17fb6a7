/*
 * Display form states, with Unknow as the zero default.
 */
namespace VeldeVo.SoldierCourse.MainFunction.Functions.Display.Forms
{
    public enum StateEnum
    {
        Unknow,
        //用于判断在加载回型外窗口之前判断墙的数量
        LoadManyWallForm,
        CloseCheckWidth
    }
}
