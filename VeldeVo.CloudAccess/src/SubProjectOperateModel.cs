/*
 * Declares the request payloads that ParseOperateParam can rebuild from decrypted JSON; each one
 * derives from CloudModelBase, which that method requires. As a result, every request also carries
 * user, software, module, area and signing fields alongside its own. The plain-file download types
 * inherit FileName and IsZip from the upload type and add a key and bucket, and the extra-file
 * variant also carries its own OSS access settings. Property names are the JSON keys, so renaming
 * one breaks senders that use the old name.
 */
using System;
using System.Collections.Generic;
using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;
using System.Net.Sockets;
using Newtonsoft.Json;
using VeldeVo.CloudAccess;
using VeldeVo.Common.Extension;
using VeldeVo.Common.Helper;
using VeldeVo.PmsFileOperateWeb.Models;

namespace VeldeVo.CloudAccess
{
    public class LogInOperateModel : CloudModelBase
    {
        /// <summary>
        /// Reaches the application only inside the payload, which ParseOperateParam receives
        /// RSA-encrypted.
        /// </summary>
        public string Pwd { get; set; }
    }
    public class SSOTicketOperateModel : CloudModelBase
    {
        public string SSOToken { get; set; }

        public string SSOTicket { get; set; }
    }
    /// <summary>
    /// Request types with empty bodies add no members, so their JSON holds only the CloudModelBase
    /// fields.
    /// </summary>
    public class CheckPrivilegeOperateModel : CloudModelBase { }
    public class GetLockCodeOperateModel : CloudModelBase { }

    public class CheckLockExistsOperateModel : CloudModelBase { }

    public class UploadNormalFileOperateModel:CloudModelBase
    {
        public string FileName { get; set; }
        /// <summary>
        /// IsZip is a bool here, while DownloadFileOperateModel and CloudFileModel keep it as an
        /// int, so the two families expect different JSON value kinds for it.
        /// </summary>
        public bool IsZip { get; set; }
    }

    public class DownloadNormalFileOperateModel : UploadNormalFileOperateModel
    {
        /// <summary>
        /// Declared separately here and in DownloadExtraFileOperateModel rather than on the shared
        /// base, so code typed against UploadNormalFileOperateModel cannot reach FileKey or
        /// FileBucket.
        /// </summary>
        public string FileKey { get; set; }
        public string FileBucket { get; set; }
    }

    public class DownloadExtraFileOperateModel : UploadNormalFileOperateModel
    {
        public string FileKey { get; set; }
        public string FileBucket { get; set; }

        /// <summary>
        /// These access settings travel with the request itself, unlike the file server
        /// configuration that SetConfigFileName may install from the local file.
        /// </summary>
        public string OssAccessMode { set; get; }           // Oss访问模式

        public string AccessKeyId { set; get; }             // O访问Id

        public string AccessKeySecret { set; get; }         // O访问秘钥

        public string OssEndPoint { set; get; }             // OEndPoint

        public string OssBucketName { set; get; }           // OBucket名

        public string SecurityToken { set; get; }           // O访问SecuritToken
    }

    public class UploadFileOperateModel : CloudModelBase
    {
        /// <summary>
        /// Guid properties left out of the JSON stay Guid.Empty rather than null;
        /// FileNodeRevisionId is nullable, so its absence can be told apart from zero.
        /// </summary>
        public Guid ParentNodeId { get; set; }
        public Guid ProjectId { get; set; }
        public Guid SubProjectId { get; set; }
        public string OperateId { get; set; }
        public Guid NodeId { get; set; }
        public long? FileNodeRevisionId { get; set; }
        public eFileType FileType { get; set; }
        public string FileToUpload { set; get; }
        public string SubProjectFilePath { set; get; }
        /// <summary>
        /// Typed as object, so Json.NET fills it with whatever token shape arrives (a JObject for a
        /// JSON object) instead of a specific class.
        /// </summary>
        public object Data { get; set; }
    }

    public class UploadSubProjectOperateModel : CloudModelBase
    {
        public string FileToUpload { set; get; }
    }

    public class DownloadFileOperateModel : CloudModelBase
    {
        public Guid ParentNodeId { get; set; }
        public Guid SubProjectId { get; set; }
        public Guid NodeId { get; set; }
        public string OperateId { get; set; }
        public string FileToDownload { set; get; }
        /// <summary>
        /// Spelled Filebucket here and in DeleteFileOperateModel, unlike FileBucket elsewhere;
        /// Json.NET falls back to case-insensitive name matching when reading, so both spellings
        /// accept the same key.
        /// </summary>
        public string Filebucket { set; get; }
        public string FileKey { set; get; }
        public string FileMd5 { set; get; }

        public string ZipFileMd5 { set; get; }
        public int IsZip { set; get; }
        public bool CheckMd5 { set; get; }
        public object Data { get; set; }
    }

    public class DeleteFileOperateModel : CloudModelBase
    {
        public Guid ParentNodeId { get; set; }
        public Guid SubProjectId { get; set; }
        public string OperateId { get; set; }
        public Guid NodeId { get; set; }

        public string Filebucket { set; get; }

        public string FileKey { set; get; }
    }

    public class GetProjectListInfoOperateModel : CloudModelBase { }
    public class GetSubProjectRevisionOperateModel : CloudModelBase
    {
        public Guid SubProjectId { get; set; }
    }
    public class GetSubProjectListInfoOperateModel : CloudModelBase 
    {
        public Guid ProjectId { get; set; }
        public Guid SubProjectId { get; set; }
        /// <summary>
        /// RevisionId is an int here and in several other requests but a long in
        /// SyncSubProjectOperateModel; a number beyond int range makes deserialization throw, which
        /// ParseOperateParam reports as false.
        /// </summary>
        public int RevisionId { get; set; }
    }
    public class GetModelListInfo : CloudModelBase
    {
        /// <summary>
        /// Nullable, so an omitted ProjectId is null, unlike the plain Guid ProjectId of other
        /// requests.
        /// </summary>
        public Guid? ProjectId { get; set; }

        public string AppIds { get; set; }
    }

    public class DownloadSubProjectOperateModel : CloudModelBase
    {
        public string OperateId { get; set; }
        public Guid ProjectId { get; set; }
        public Guid SubProjectId { get; set; }
        public int RevisionId { get; set; }
        public string SubProjectName { get; set; }
        public string DownloadPath { get; set; }
        /// <summary>
        /// Spelled IngoreFileTypes, which is also the JSON key; a missing list stays null rather
        /// than empty.
        /// </summary>
        public List<eFileType> IngoreFileTypes { get; set; }
    }

    /// <summary>
    /// Adds nothing to DownloadSubProjectOperateModel, so both accept the same JSON shape.
    /// </summary>
    public class DownloadSubProjectImageOperateModel : DownloadSubProjectOperateModel { }
    public class GetSubProjectInfoOperateModel : CloudModelBase
    {
        public Guid ProjectId { get; set; }
        public Guid SubProjectId { get; set; }
        /// <summary>
        /// Null when the key is missing, which distinguishes an absent revision from revision 0.
        /// </summary>
        public int? SubProjectNodeRevisionId { get; set; }
    }

    public class GetSubProjectRevisionListOperateModel : CloudModelBase
    {
        public Guid ProjectId { get; set; }
        public Guid SubProjectId { get; set; }
    }
    public class GetSubProjectFileListOperateModel : CloudModelBase
    {
        public Guid ProjectId { get; set; }
        public Guid SubProjectId { get; set; }
        public int SubProjectRevisionId { get; set; }
    }
    public class LockSubProjectOperateModel : CloudModelBase 
    {
        public Guid SubProjectId { get; set; }
    }
    public class UnLockSubProjectOperateModel : CloudModelBase 
    {
        public Guid SubProjectId { get; set; }
    }

    public class BeginUpdateSubProjectOperateModel : CloudModelBase
    {
        public Guid SubProjectId { get; set; }
        public string Remark { get; set; }
    }
    public class SyncSubProjectOperateModel : CloudModelBase 
    {
        public string OperateId { get; set; }
        public Guid ProjectId { get; set; }
        public string SubProjectFileName { get; set; }
        /// <summary>
        /// The sync flags and the four ignore lists are independent inputs; any list omitted from
        /// the JSON deserializes as null, not empty.
        /// </summary>
        public bool IsSyncLock { get; set; }
        public long RevisionId { get; set; }
        public string RevisionRemark { get; set; }
        public bool IsSyncUpload { get; set; }
        public bool IsSyncDownload { get; set; }
        public List<eFileType> IgnoreUploadFileTypes { get; set; }
        public List<eFileType> IgnoreDownloadFileTypes { get; set; }
        public List<string> IgnoreUploadFiles { get; set; }
        public List<string> IgnoreDownloadFiles { get; set; }
        public List<SubModelItem> SubModelList { get; set; }
    }
    public class EndUpdateSubProjectOperateModel : CloudModelBase
    {
        public Guid SubProjectId { get; set; }
        public int RevisionId { get; set; }
    }
    public class NewSubProjectOperateModel : CloudModelBase
    {
        public Guid ProjectId { get; set; }
        public string SubProjectFileName { get; set; }
    }
    public class SetUnauthorizedEventOperateModel : CloudModelBase
    {
        public bool IsRegister { get; set; }
    }
    public class SetLogHandleEventOperateModel : CloudModelBase
    {
        public bool IsRegister { get; set; }
    }

    public class GetSubProjectVerificationInfoModel : CloudModelBase
    {
        public string OperateId { get; set; }
        public Guid SubProjectId { get; set; }
        public string SubProjectFileName { get; set; }
        /// <summary>
        /// Named IgoreUploadList and IgoreDownloadList, unlike the IgnoreUploadFiles and
        /// IgnoreDownloadFiles of SyncSubProjectOperateModel, so one set of JSON keys does not fill
        /// both.
        /// </summary>
        public List<string> IgoreUploadList { get; set; }
        public List<string> IgoreDownloadList { get; set; }
    }

    public class SetFileRevisionOperateModel : CloudModelBase
    {
        /// <summary>
        /// Ids are strings here, unlike the Guid and numeric ids of other requests, so
        /// deserialization accepts any text without format checks.
        /// </summary>
        public string NodeId { get; set; }

        public string RevisionId { get; set; }
    }

    public class SetModelPinOperateModel : CloudModelBase, ICastable
    {
        /// <summary>
        /// Only MPID, AddTime and IsEnable are nullable; the ids are strings, and ComponentId is a
        /// string here while GetModelPinnResultModel returns it as an int.
        /// </summary>
        public int? MPID { get; set; }
        public string ProjectId { get; set; }
        public string SubProjectId { get; set; }
        public string NodeId { get; set; }
        public string FloorName { get; set; }
        public string Handle { get; set; }
        public string ComponentId { set; get; }
        public bool IsDependentComponent { get; set; }
        public string AddUser { get; set; }
        public DateTime? AddTime { get; set; }
        public bool? IsEnable { get; set; }
        public string PositionJson { get; set; }
    }
}
