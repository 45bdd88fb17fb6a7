/*
 * Explicit integer codes for file-operation log types; the numbering skips 4 through 6.
 */
namespace VeldeVo.CloudClient.BLL.Enums {
    /// <summary>
    /// 文件操作日志类型
    /// </summary>
    public enum OperateLogTypeEnum : int {
        view = 1,
        share = 2,
        rename = 3,
        download = 7,
        upload = 8,
        delete = 9,
        modelLink = 10,
    }
}
