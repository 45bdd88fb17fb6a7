/*
 * Uploads attachment rows changed locally, with no remote read or merge. GetLocalData fills
 * _needUploadDataList from the table's update data, and UpdateRemoteData converts that list to
 * upload file infos and then runs pre-upload and upload, so GetLocalData must run first.
 */
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.CloudService.Services.TableOperState.DataAttach
{
    /// <summary>
    /// 单向上传 + 上传文件
    /// </summary>
    public class FileAttachOnlyUploadState : FileSyncStateBase, ISyncState
    {
        public FileAttachOnlyUploadState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {
        }

        public void GetRemoteData()
        {
            //不需要工作
        }

        public void GetLocalData()
        {
            var result = _tableDal.GetUpdateData(_projectMge, _operRange.TableName);
            // An empty result is only logged; the method continues and the upload steps later run
            // on an empty list.
            if (result.Count == 0)
            {
                PmLogFactory.Instance.Error(string.Format("{0}表无本地数据", _operRange.TableName));
            }
            _needUploadDataList.AddRange(result);
        }

        public void MergeData()
        {
            //不需要工作
        }

        public void UpdateLocalData()
        {
            //不需要工作
        }

        public void UpdateRemoteData()
        {
            var reqDec = DataAttachConvertToReqEntityUploadFileInfos(_needUploadDataList);
            // The 10, 5 and 85 used here add up to 100.
            CreatePreUploadFileQueue(reqDec, 10);
            StartPreUploadFileTask(5);
            StartUploadFileTask(85);
        }
    }
}
