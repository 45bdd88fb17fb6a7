/*
 * Picks the ISyncState implementation for one table sync from the operation type, the local and
 * remote change flags and the table type. A full download or full upload request decides first and
 * ignores the flags. Otherwise the flags select upload-only, download-only or two-way, and within
 * each group the table type picks a file, attachment or general variant. Every constructor gets
 * the same four arguments, and the caller then drives the returned state through its phases.
 */
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Services.TableOperState.DataAttach;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 同步状态工厂
    /// </summary>
    public class TableOperStateFactory
    {

		/// <summary>
		/// 创建
		/// </summary>
		/// <returns></returns>
		public static ISyncState CreateState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
        {
            ISyncState syncState;
            // OperType is checked before the update flags, so a DownloadAll or UploadAll range
            // never reaches the flag branches, even when both flags are set.
            if (operRange.OperType == PackDataOperType.DownloadAll)          //全部下载
            {
                switch (operRange.TableType)
                {
                    // FileTable and AttachTable have dedicated states in every group. Every other
                    // table type, including NodeTreeTable here, falls to the default.
                    case PackTableType.FileTable:            //文件表同步
                        syncState = new FileDownloadAllState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    case PackTableType.AttachTable:
                        syncState = new FileAttachDownloadAllState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    default:
                        syncState = new DownloadAllState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                }
            }
            else if (operRange.OperType == PackDataOperType.UploadAll)  //全部上传
            {
                switch (operRange.TableType)
                {
                    // A full upload of a FileTable goes to the state that reads every row and
                    // marks each one as Add.
                    case PackTableType.FileTable:
                        syncState = new FileUploadAllState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    case PackTableType.AttachTable:
                        syncState = new FileAttachUploadAllState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    default:
                        // UploadAllState is the general full-upload state for tables that are
                        // neither file nor attachment tables.
                        syncState = new UploadAllState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                }
            }
            else if (operRange.LocalHasUpdate && !operRange.RemoteHasUpdate) //本地有更新，服务端无更新
            {
                // For example, if OperType is not a full transfer, LocalHasUpdate is true,
                // RemoteHasUpdate is false and TableType is AttachTable, this switch returns
                // FileAttachOnlyUploadState.
                switch (operRange.TableType)
                {
                    case PackTableType.FileTable:
                        syncState = new FileOnlyUploadState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    case PackTableType.AttachTable:
                        syncState = new FileAttachOnlyUploadState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    default:
                        // A general table with only local changes gets OnlyUploadState, which
                        // uploads locally updated rows in batches and reads nothing from the
                        // server.
                        syncState = new OnlyUploadState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                }
            }
            else if (!operRange.LocalHasUpdate && operRange.RemoteHasUpdate) //本地无更新，服务端有更新
            {
                // This is the download-only path; the default OnlyDownloadState applies server
                // rows straight into the local tables page by page.
                switch (operRange.TableType)
                {
                    case PackTableType.FileTable:
                        syncState = new FileOnlyDownloadState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    case PackTableType.AttachTable:
                        syncState = new FileAttachOnlyDownloadState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    default:
                        syncState = new OnlyDownloadState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                }
            }
            else          //本地有更新，服务端有更新
            {
                // Reached when both flags are true and also when both are false, since the earlier
                // branches test only the two mixed cases.
                switch (operRange.TableType)
                {
                    // NodeTreeTable gets its own state only in this group; in the other groups it
                    // uses the default state.
                    case PackTableType.NodeTreeTable:       //树形数据同步
                        syncState = new TreeTwoWaySyncSate(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    case PackTableType.AttachTable:
                        syncState = new FileAttachTwoWaySyncState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    case PackTableType.FileTable:           //文件表双向同步
                        // A FileTable with changes on both sides gets FileTwoWaySyncState, which
                        // merges by matching remote localFileId against local Id.
                        syncState = new FileTwoWaySyncState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                    default:                                //双向数据同步
                        syncState = new TwoWaySyncState(operRange, projectMge, projectId, tempProjectVersion);
                        break;
                }
            }

            // syncState is assigned on every path because each switch has a default branch, so the
            // result is never null.
            return syncState;
        }
    }
}
