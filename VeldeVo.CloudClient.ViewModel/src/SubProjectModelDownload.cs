/*
 * Pairs a sub-project view model with one model file node; it holds data only.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.ViewModel
{
    public class SubProjectModelDownload
    {
        public SubProjectViewModel SubProject { get; set; }
        public mNodeExt ModelFile { get; set; }
    }
}
