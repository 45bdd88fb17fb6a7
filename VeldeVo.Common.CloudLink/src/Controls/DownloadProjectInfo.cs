/*
 * Holds the sub-project name, project and sub-project ids and local download path that
 * CloudSyncWindow passes to DownloadProjectLogic.
 */
namespace VeldeVo.Common.CloudLink.Controls
{
    public class DownloadProjectInfo{

        public DownloadProjectInfo(string subProjectName,string projectId,string subProjectId,string downloadPath){
            this.subProjectName=subProjectName;
            this.projectId=projectId;
            this.subProjectId=subProjectId;
            this.downloadPath=downloadPath;
        }

        public string subProjectName{get;set;}
        public string projectId { get; set; }
        public string subProjectId { get; set; }
        public string downloadPath { get; set; }
      
    }
}
