/*
 * Holds a download URL and a maximum size, both as strings.
 */
namespace VeldeVo.ZL.IModule.SDK.Model
{
    public class TemplateDownloadInfo
    {
        public string url { get; set; }

        public string maxSize { get; set; }
    }
}
