/*
 * Kinds of file server, produced by FileServerParams.ConvertToFileServerType.
 */
using System.Web;

namespace VeldeVo.PmsFileOperateWeb.Models
{
    public enum PmsFileServerType
    {
        PmsOss = 0,
        AliyunOss = 1        
    }

}
