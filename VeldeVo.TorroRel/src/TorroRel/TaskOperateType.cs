/*
 * Kinds of task operation, each a distinct power of two from 2 up to 8192, plus None at 0; Upload
 * is an alias equal to SubProjectFile (16). The enum carries no Flags attribute.
 */
namespace VeldeVo.TorroRel
{
    /// <summary>
    /// 文件上传任务操作 2：iManager文件，4：文件夹，8:项目(只做记录作用) 16:项目文件(只做记录作用)
    /// </summary>
    public enum TaskOperateType
    {
        NormalFile = 2,
        Directory = 4,
        SubProject = 8,
        SubProjectFile = 16,
        MulitProjectFile = 32,
        MulitProjectFileToNode =64,
        MulitProjectFileDir = 128,
        None = 0,
        Upload = SubProjectFile,
        NormalFS = 256,
        SingleDel = 512,
        DirectoryDel = 1024,
        DownLoad_Task = 2048,
        EditorXmlUpdate = 4096,
        FastDevDownload = 8192
    }
    
}
