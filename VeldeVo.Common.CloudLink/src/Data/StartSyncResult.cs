/*
 * Three possible outcomes for a sync start.
 */
namespace VeldeVo.Common.CloudLink.Data
{
   public enum StartSyncResult
    {
        Success,
        Failed,
        Locked
    }
}
