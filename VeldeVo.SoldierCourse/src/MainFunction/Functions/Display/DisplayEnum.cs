namespace VeldeVo.SoldierCourse.MainFunction.Functions.Display
{
    /// <summary>
    /// 显示模块过程中会通过这个枚举发送用于通知显示模块显示的内容
    /// </summary>
    public enum DisplayEnum
    {
        //拆除
        Destore,
        //显示相交位置和模拟加强筋 
        DisplayIntersectPlace,
        //闭合显示
        ClossForm,
        //一砖内等长放样高光显示 
        HighLight,
        //旋转体的显示
        RotateView,
        //在老的视图上居中
        Centered
    }
}
