/*
 * Carries one TemplateDownLoadInfo in DownLoadInfo, stored as given and null until assigned.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    using global::VeldeVo.ZL.Entity.Models;

    public class LoadCloudTemplateListMessage
    {
        private TemplateDownLoadInfo downLoadInfo;

        public TemplateDownLoadInfo DownLoadInfo
        {
            get
            {
                return this.downLoadInfo;
            }
            set
            {
                this.downLoadInfo = value;
            }
        }
    }
}
