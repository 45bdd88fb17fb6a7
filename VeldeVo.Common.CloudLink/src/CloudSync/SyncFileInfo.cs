/*
 * Public class with no fields, properties or methods.
 */
using VeldeVo.CloudClient.Model;

namespace VeldeVo.Common.CloudLink.CloudSync
{
   public class SyncFileInfo
    {
    }
}
