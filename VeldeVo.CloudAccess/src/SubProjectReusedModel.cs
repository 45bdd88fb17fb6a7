/*
 * Declares the data shapes and result types that the access API sends back. Every result type
 * derives from GeneralResultModel, which extends CloudModelBase, so MakeEncryptGeneralResult can
 * sign any of them; their JSON carries the result code, message and operation id next to the
 * signing fields. Plain data classes such as ProjectModel, CloudFileModel and
 * SubProjectReusedModel are nested inside results as lists or single values. Because serialization
 * follows the runtime type, every public property and public field of a result subclass ends up in
 * the encrypted JSON.
 */
using System;
using System.Collections.Generic;
using VeldeVo.CloudCommon.Model;
using VeldeVo.CloudClient.Model;

namespace VeldeVo.CloudAccess
{
    /// <summary>
    /// Identifies a sub-project both by its own id and by the node ids of the sub-project and of
    /// its project.
    /// </summary>
    public class SubProjectModel
    {
        public Guid ProjectId { get; set; }
        public Guid ProjectNodeId { get; set; }
        public Guid SubProjectNodeId { get; set; }
        public Guid SubProjectId { get; set; }
        public string SubProjectName { get; set; }
    }

    public class ProjectModel
    {
        public Guid ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string ProjectSite { get; set; }
        public string ProjectCost { get; set; }
        public string CoveredArea { get; set; }
        public string DevelopmentOrganization { get; set; }
        public string DesignOrganization { get; set; }
        public string ConstructionOrganization { get; set; }
        /// <summary>
        /// Nullable dates serialize as JSON null when unset; ProjectResusedDataModel carries the
        /// same dates as strings instead.
        /// </summary>
        public DateTime? StartingDate { get; set; }
        public DateTime? CompletionDate { get; set; }
        public string Remark { get; set; }
        public DateTime? AddTime { get; set; }
        public string AddUser { get; set; }
    }

    public class CloudFileModel
    {
        /// <summary>
        /// Ids, revision, type and size are nullable, so a partly filled record serializes them as
        /// null, but IsZip is a non-nullable int and always appears, as 0 when unset.
        /// </summary>
        public Guid? FileId { get; set; }
        public Guid? NodeId { get; set; }
        public Guid? ParentNodeId { get; set; }
        public long? FileRevision { get; set; }
        public string FileName { get; set; }
        public int? FileTypeId { get; set; }
        public string FileBucket { get; set; }
        public string FileKey { get; set; }
        public long? FileSize { get; set; }
        /// <summary>
        /// FileMd5, ZipFileMd5 and IsZip match the names and types used in
        /// DownloadFileOperateModel.
        /// </summary>
        public string FileMd5 { get; set; }
        public string ZipFileMd5 { get; set; }
        public int IsZip { get; set; }
        public DateTime? AddTime { get; set; }
        public string AddUser { get; set; }
    }

    public class SubProjectReusedModel
    {
        public Guid SubProjectId { get; set; }
        public string SubProjectName { get; set; }
        /// <summary>
        /// SoftId repeats the CloudModelBase name, but this class is not a CloudModelBase, so it
        /// carries no signing fields.
        /// </summary>
        public int SoftId { get; set; }
        public string SoftName { get; set; }
        public CloudFileModel ImageFile { get; set; }
        public CloudFileModel ModelFile { get; set; }
    }
    public class ProjectResusedDataModel
    {
        public Guid ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string ProjectSite { get; set; }
        public string ProjectCost { get; set; }
        public string CoveredArea { get; set; }
        public string DevelopmentOrganization { get; set; }
        public string DesignOrganization { get; set; }
        public string ConstructionOrganization { get; set; }
        /// <summary>
        /// Held as strings, so whatever text is assigned passes through unformatted, unlike the
        /// DateTime? values of ProjectModel.
        /// </summary>
        public string StartingDate { get; set; }
        public string CompletionDate { get; set; }
        public string Remark { get; set; }
        public string AddUser { get; set; }
        public DateTime? AddTime { get; set; }

        /// <summary>
        /// Stays null unless assigned, and then serializes as null rather than an empty array.
        /// </summary>
        public List<SubProjectReusedModel> DataModels { get; set; }
    }

    public class SubProjectRevisionDataModel
    {
        public string SubProjectName { get; set; }
        /// <summary>
        /// RevisionId is a Guid while SubProjectRevisionId is numeric, so the two cannot be
        /// compared or swapped.
        /// </summary>
        public Guid? RevisionId { get; set; }
        public long? SubProjectRevisionId { get; set; }
        public string UpdateUser { get; set; }
        public DateTime? UpdateDate { get; set; }
        public string RevisionRemark { get; set; }
    }

    /// <summary>
    /// Base of every result; MakeEncryptGeneralResult&lt;T&gt; sets these three members, taking
    /// ResultMsg from the description of the result code.
    /// </summary>
    public class GeneralResultModel : CloudModelBase
    {
        public int OperateResult { get; set; }
        public string ResultMsg { get; set; }
        /// <summary>
        /// Spelled OpereateId, which is also its JSON key, while request models use OperateId.
        /// </summary>
        public string OpereateId { get; set; }
    }

    /// <summary>
    /// Result types with empty bodies serialize exactly the GeneralResultModel and CloudModelBase
    /// members.
    /// </summary>
    public class LogInResultModel : GeneralResultModel { }
    public class GetSSOTicketResultModel : GeneralResultModel
    {
        public string SSOTicket { get; set; }
    }
    public class CheckSSOTicketResultModel : GeneralResultModel
    {
        public bool IsValid { get; set; }
    }

    public class CheckPrivilegeResultModel : GeneralResultModel { }

    public class UploadFileResultModel : GeneralResultModel { }
    public class DownloadFileResultModel : GeneralResultModel { }
    public class DeleteFileResultModel : GeneralResultModel { }
    public class GetProjectListInfoResultModel : GeneralResultModel
    {
        public List<ProjectModel> ProjectList { get; set; }
    }
    public class GetSubProjectListInfoResultModel : GeneralResultModel
    {
        public List<SubProjectModel> SubProjectModelList { get; set; }
    }
    public class GetSubProjectRevisionListResultModel : GeneralResultModel
    {
        /// <summary>
        /// A public field rather than a property; Json.NET still serializes it, and it stays null
        /// unless filled.
        /// </summary>
        public List<SubProjectRevisionDataModel> RevisionList;
    }
    public class GetSubProjectFileListResultModel : GeneralResultModel
    {
        public List<CloudFileModel> FileList;

        public int SubProjectRevisionId { get; set; }
        public string SubProjectName { get; set; }
        public DateTime? UpdateTime { get; set; }
        public string UpdateUser { get; set; }
    }
    public class GetSubProjectInfoResultModel : GeneralResultModel
    {
        public Guid SubProjectNodeId { get; set; }
        public string SubProjectName { get; set; }
        /// <summary>
        /// LastUpdateTime below is a non-nullable DateTime, so an unset time serializes as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public long LatestRevision { get; set; }
        public string RevisionRemark { get; set; }
        public string LastUpdateUserName { get; set; }
        public DateTime LastUpdateTime { get; set; }
        /// <summary>
        /// SubProjectLockInfo is a public field here and in the lock, unlock, begin-update and
        /// verification results, and is serialized like the properties.
        /// </summary>
        public SubProjectLockInfoModel SubProjectLockInfo;
    }
    public class GetSubProjectRevisionResultModel : GeneralResultModel
    {
        public SubProjectRevisionDataModel RevisionData { get; set; }
    }
    public class LockSubProjectResultModel : GeneralResultModel
    {
        public SubProjectLockInfoModel SubProjectLockInfo;
    }
    public class UnLockSubProjectResultModel : GeneralResultModel
    {
        public SubProjectLockInfoModel SubProjectLockInfo;
    }
    public class BeginUpdateSubProjectResultModel : GeneralResultModel
    {
        /// <summary>
        /// NewestRevision is a long, whereas EndUpdateSubProjectOperateModel sends RevisionId as an
        /// int.
        /// </summary>
        public long NewestRevision { get; set; }
        public SubProjectLockInfoModel SubProjectLockInfo;
    }
    public class SyncSubProjectResultModel : GeneralResultModel { }
    public class EndUpdateSubProjectResultModel : GeneralResultModel { }
    public class SetUnauthorizedEventResultModel : GeneralResultModel { }
    public class SetLogHandleEventResultModel : GeneralResultModel { }
    public class GetLockCodeResultModel : GeneralResultModel
    {
        public string LockCode { get; set; }
    }

    public class CheckLockExistsResultModel : GeneralResultModel
    {
        public bool IsExists { get; set; }
    }

    public class NewSubProjectResultModel:GeneralResultModel
    {
        public Guid SubProjectId { get; set; }
        public Guid SubProjectParentNodeId { get; set; }
    }

    /// <summary>
    /// Declares nothing beyond GeneralResultModel, so the outcome is carried only by the result
    /// code and message.
    /// </summary>
    public class DownloadSubProjectResultModel: GeneralResultModel
    {
    }

    public class DownloadSubProjectImageResultModel : GeneralResultModel
    {
        public string ImageFileName { get; set; }
    }

    public class GetModelListInfoResultModel : GeneralResultModel
    {
        public List<ProjectResusedDataModel> Datas { get; set; }
    }
    public class GetSubProjectVerificationInfoResultModel : GeneralResultModel
    {
        /// <summary>
        /// The revision id is a string here, whereas GetSubProjectFileListResultModel reports it as
        /// an int.
        /// </summary>
        public string SubProjectRevisionId { get; set; }
        public string UpdateUser { get; set; }
        public DateTime? UpdateDate { get; set; }
        public bool IsUpdate { get; set; }
        public SubProjectLockInfoModel SubProjectLockInfo;
    }

    public class GetFilesRevisionResultModel: GeneralResultModel {
        public string NodeId { get; set; }
        public string RevisionId { get; set; }
    }

    /// <summary>
    /// Each list element is itself a GeneralResultModel, so every pin serializes with its own
    /// result and CloudModelBase members.
    /// </summary>
    public class GetModelPinnResultModelList : GeneralResultModel
    {
        public List<GetModelPinnResultModel> List { get; set; }
    }

    public class GetModelPinnResultModel : GeneralResultModel
    {
        public int? MPID { get; set; }
        public string ProjectId { get; set; }
        public string SubProjectId { get; set; }
        public string NodeId { get; set; }
        public string FloorName { get; set; }
        public int? FloorId { get; set; }
        public string Handle { get; set; }
        /// <summary>
        /// ComponentId, IsDependentComponent and IsEnable are ints here, where
        /// SetModelPinOperateModel uses a string, a bool and a nullable bool for the same names.
        /// </summary>
        public int ComponentId { get; set; }
        public int IsDependentComponent { get; set; }
        public string AddUser { get; set; }
        public DateTime? AddTime { get; set; }
        public int? IsEnable { get; set; }
        public string PositionJson { get; set; }
        /// <summary>
        /// Typed as object, so serialization writes whatever value is assigned in that value's own
        /// runtime shape.
        /// </summary>
        public object Tasks { get; set; }

        public List<mModelPinInfo> PinInfos { get; set; }
    }

    public class GetModelPinInfonResultModel : GeneralResultModel
    {
        public int Type { get; set; }
        public string Position { get; set; }
        /// <summary>
        /// The eight photo ids are separate properties declared from 8 down to 1, and the JSON keys
        /// are written in that declaration order.
        /// </summary>
        public string PhotoFileId8 { set; get; }
        public string PhotoFileId7 { set; get; }
        public string PhotoFileId6 { set; get; }
        public string PhotoFileId5 { set; get; }
        public string PhotoFileId4 { set; get; }
        public string PhotoFileId3 { set; get; }
        public string PhotoFileId2 { set; get; }
        public string PhotoFileId1 { set; get; }
        public int MPID { get; set; }
        public int MIID { get; set; }
        public string Description { get; set; }
        public string AddUser { get; set; }
        /// <summary>
        /// AddTime is a string here, unlike the DateTime? AddTime of the pin and project models.
        /// </summary>
        public string AddTime { get; set; }

    }

    /// <summary>
    /// Adds no members, so its JSON matches a plain GeneralResultModel.
    /// </summary>
    public class GetModelPinInfoPhotonResultModel : GeneralResultModel { }

    public class MakeQRCodeUrlResultModel : GeneralResultModel
    {
        public string QRCodeUrl { get; set; }
    }
}
