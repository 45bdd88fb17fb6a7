/*
 * Project operations (login, listing, download, sync, deletion, update checks, user and space
 * info) go to CloudOper. Area, speciality, template and template-path lookups go to
 * CloudTemplateOper. Each result is returned as is. The constructor hooks the singleton's logout
 * and sync-progress events and re-raises them as this object's own events, so consumers subscribe
 * here rather than on CloudOper.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using VeldeVo.ZL.CloudService.Services;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.IModule.Model;
using VeldeVo.ZL.IModule.SDK.Request;
using VeldeVo.ZL.IModule.SDK.Response;

namespace VeldeVo.ZL.CloudService
{
    /// <summary>
    /// MEF exports this facade as ICloudService and ICloudTemplateService; every call forwards to the CloudOper or
    /// CloudTemplateOper singleton, so all instances share one login and network state.
    /// </summary>
    [Export(typeof(ICloudService))]
    [Export(typeof(ICloudTemplateService))]
    public class CloudServiceImpl : ICloudService, ICloudTemplateService
    {
        /// <summary>
        /// Read from the singleton on every access, so the value follows logins and logouts made
        /// through any instance.
        /// </summary>
        public bool IsLogined => CloudOper.Instance.IsLogined;

        public bool HasNet => CloudOper.Instance.HasNet;

        public CloudServiceImpl()
        {
            // Each constructed instance adds its own handler, which re-raises the reason through
            // this instance's LogoutEvent.
            CloudOper.Instance.LogoutEvent += CloudOper_LogoutEvent;
            // The lambda reads SyncEvent only when CloudOper fires, so handlers attached after
            // construction still receive the stage text, total and current progress values.
            CloudOper.Instance.SyncEvent += (stage, progress, currProgress) => SyncEvent?.Invoke(stage, progress, currProgress);
        }

        public CloudUpdateStatus CheckUpdate(IProjectMge project)
        {
            return CloudOper.Instance.CheckUpdate(project);
        }

        public bool CheckNet()
        {
            return CloudOper.Instance.CheckNet();
        }

        public bool DownloadProject(string tmpProjectPath, ProjectInfo projectInfo, out string msg)
        {
            // The out parameter must be assigned; CloudOper's own out argument then overwrites
            // this empty value, so callers see its message.
            msg = string.Empty;
            return CloudOper.Instance.DownloadProject(tmpProjectPath, projectInfo, out msg);
        }

        public bool DeleteProject(int pjId)
        {
            return CloudOper.Instance.DeleteProject(pjId);
        }

        public event LogoutEventDelegate LogoutEvent;
        public event SyncProgressEvent SyncEvent;
        public List<ProjectInfo> GetProjectList()
        {
            return CloudOper.Instance.GetProjectList();
        }

        public UserInfo GetUserInfo()
        {
            return CloudOper.Instance.GetUserInfo();
        }

        public UserSpace GetUserSpace()
        {
            return CloudOper.Instance.GetUserSpace();
        }

        public void Logout()
        {
            CloudOper.Instance.Logout();
        }

        public CloudUpdateStatus StartSync(IProjectMge project, string tmpProjectPath, out string msg)
        {
            msg = string.Empty;
            return CloudOper.Instance.StartSync(project, tmpProjectPath, out msg);
        }


        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPwd"></param>
        /// <param name="pwdHasEncode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Login(string userNo, string userPwd, bool pwdHasEncode, out string msg)
        {
            msg = string.Empty;
            return CloudOper.Instance.Login(userNo, userPwd, pwdHasEncode, out msg);
        }

        /// <summary>
        /// Template queries pass the SDK request through and return the response without inspecting
        /// either.
        /// </summary>
        public GetAreaListResponse GetAreaList(GetAreaListRequest request)
        {
            return CloudTemplateOper.Instance.GetAreaList(request);
        }

        public GetSpecialityListResponse GetSpecialityList(GetSpecialityListRequest request)
        {
            return CloudTemplateOper.Instance.GetSpecialityList(request);
        }

        public GetTemplateListResponse GetTemplateList(GetTemplateListRequest request)
        {
            return CloudTemplateOper.Instance.GetTemplateList(request);
        }

        public GetTemplateReleaseListResponse GetTemplateReleaseList(GetTemplateReleaseListRequest request)
        {
            return CloudTemplateOper.Instance.GetTemplateReleaseList(request);
        }

        public GetTemplatePathResponse GetTemplatePath(GetTemplatePathRequest request)
        {
            return CloudTemplateOper.Instance.GetTemplatePath(request);
        }

        private void CloudOper_LogoutEvent(string reason)
        {
            // The null-conditional call makes a logout with no subscribers a no-op; the reason
            // string passes through unchanged.
            LogoutEvent?.Invoke(reason);
        }
    }
}
