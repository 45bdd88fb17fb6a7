namespace VeldeVo.TORMEZO.HoopsShow
{
    /// <summary>
    /// HoopViewProxy.LoadStatus的取值
    /// </summary>
    public enum HoopViewLoadStatus
    {
        None = 0,
        Loading = 1,
        Loaded = 2,
        Error = 3
    }
}
