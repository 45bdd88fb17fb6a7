/*
 * Status of a file activity, numbered Wait 0 to Error 5; the names on the second row are aliases
 * sharing those numbers, so NotStart equals Wait.
 */
namespace VeldeVo.TorroRel
{
    /// <summary>
    /// 文件活动动作
    /// </summary>
    public enum FileActivityStatus
    {
        Wait,Start,Stop,Success,Cancel,Error,
        NotStart = Wait, Started = Start, Stoped = Stop, Completed = Success, Canceled = Cancel
    }
}
