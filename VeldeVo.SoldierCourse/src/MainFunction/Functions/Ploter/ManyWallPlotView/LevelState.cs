namespace VeldeVo.SoldierCourse.MainFunction.Functions.Ploter.ManyWallPlotView
{
    public enum LevelState
    {
        /// <summary>
        /// Unknow is value 0 and is the default level.
        /// </summary>
        Unknow,
        //根场景 设置加虚的 整层 单墙有
        RootLevel,
        //多墙  单墙
        SingleOrManyWallLevel,
        //层级 整层 单墙都有
        FloorLevel,
        //一堵墙s 多堵墙可能有
        WllLevel
    }
}
