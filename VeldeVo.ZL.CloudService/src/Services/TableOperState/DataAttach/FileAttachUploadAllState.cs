/*
 * Performs a full upload of local attachment rows as one ISyncState. GetLocalData loads every row
 * and marks it as an add, and UpdateRemoteData converts those rows into upload file descriptions
 * and starts the upload tasks; the fetch, merge and local-update steps do nothing here.
 */
using System.Net.Http;
using Newtonsoft.Json.Linq;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.CloudService.Services.TableOperState.DataAttach
{
    /// <summary>
    /// 作为客户端：本地全量上传附件文件
    /// </summary>
    public class FileAttachUploadAllState : FileSyncStateBase, ISyncState
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public FileAttachUploadAllState(PackDataOperRange operRange, IProjectMge projectMge, int projectId,
            double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {
        }

        /// <summary>
        /// 获取服务端上传的数据
        /// </summary>
        public void GetRemoteData()
        {
            //不需要获取网络端数据
        }

        /// <summary>
        /// 获取本地要上传的数据
        /// </summary>
        public void GetLocalData()
        {
            // Every local row is taken, not only changed ones, and each is cast to ITableEntity
            // with OptType set to Add so the whole batch is described as new records.
            _tableDal.GetAllData(_projectMge, _operRange.TableName).ForEach(x =>
            {
                ((ITableEntity) x).OptType = (int) TableEntityOptType.Add;
                _needUploadDataList.Add(x);
            });
        }

        /// <summary>
        /// 合并数据
        /// </summary>
        public void MergeData()
        {
            //不需要合并
        }

        /// <summary>
        /// 更新本地数据
        /// </summary>
        public void UpdateLocalData()
        {
            //不需要更新本地数据
        }

        /// <summary>
        /// 更新远程数据到服务端
        /// </summary>
        public void UpdateRemoteData()
        {
            // The file list comes from _needUploadDataList, so GetLocalData has to run first for
            // this state's rows to be included.
            var fileInfoList = DataAttachConvertToReqEntityUploadFileInfos(_needUploadDataList);
            //先创建数据文件上传队列
            CreatePreUploadFileQueue(fileInfoList, 10);
            //开启预上传文件线程5%
            StartPreUploadFileTask(5);
            //开启上传文件线程85%
            StartUploadFileTask(85);
        }
    }
}
