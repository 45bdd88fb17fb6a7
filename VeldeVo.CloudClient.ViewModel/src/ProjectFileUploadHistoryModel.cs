/*
 * Adds UpdateTime, which is AddTime formatted as year and month, or null when AddTime is null;
 * assignments to it are ignored.
 */
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.ViewModel
{
    public class ProjectFileUploadHistoryModel : mSubProjectExt
    {
        public string UpdateTime {
            get {
                return this.AddTime?.ToString("yyyy年MM月");
            }
            set {
            }
        }
    }
}
