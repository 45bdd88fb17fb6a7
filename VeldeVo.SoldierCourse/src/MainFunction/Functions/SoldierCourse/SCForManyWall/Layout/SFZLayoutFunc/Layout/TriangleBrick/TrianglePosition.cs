/*
 * Which ends take a triangle brick: left, right, both or neither; Left is the default.
 */
namespace VeldeVo.SoldierCourse.MainFunction.Functions.SoldierCourse.SCForManyWall.Layout.SFZLayoutFunc.Layout.TriangleBrick
{
    /// <summary>
    /// 三角砖的位置 起始结束都可以
    /// </summary>
    public enum TrianglePosition
    {
        Left,
        Right,
        //顶层这直接便利整个弧形数组就可以了，因为他的起始和结束都可以是三角砖
        Both,
        Neither
    }
}
