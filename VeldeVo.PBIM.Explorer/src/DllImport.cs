namespace VeldeVo.PBIM.Explorer
{
    /// <summary>
    /// 程序启动时传入的模型文件（命令行第一个参数），主窗口加载后打开它
    /// </summary>
    public static class DllImport
    {
        public static string FileName { get; set; }
    }
}
