using System.Collections.Generic;
using VeldeVo.CloudClient.Model;

namespace VeldeVo.Common.CloudLink.Data
{
    /// <summary>
    /// 上传时交给平台的数据：工程目录、模型文件、缩略图、要导出的报表、同步失败的文件
    /// </summary>
    public class SyncData
    {
        public SyncData(string projectPath, string pBimPath, string imgPath, List<string> exportReportList, List<SyncFileOperateResultModel> syncFailedList)
        {
            ProjectPath = projectPath;
            PBimPath = pBimPath;
            ImgPath = imgPath;
            ExportReportList = exportReportList ?? new List<string>();
            SyncFailedList = syncFailedList;
        }

        public string ProjectPath { get; private set; }
        public string PBimPath { get; private set; }
        public string ImgPath { get; private set; }
        public List<string> ExportReportList { get; private set; }
        public List<SyncFileOperateResultModel> SyncFailedList { get; private set; }
    }
}
