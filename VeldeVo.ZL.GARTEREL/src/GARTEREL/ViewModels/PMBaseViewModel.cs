/*
 * Base view model with shared helpers for template and cloud screens. Login, network and
 * other-user checks may show a dialog and return a bool telling the caller whether to go on.
 * SubmitException reports an exception with the main window handle and software identifiers. Local
 * template database files are scanned once into a lazily built list and searched by pack guid;
 * ClearProjectDBFileInfos forces a rescan. The current click source and template node are static,
 * so setting them through any instance changes them for every derived view model.
 */
using System;
using System.IO;

using GalaSoft.MvvmLight;
using DevExpress.XtraPrinting;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.CommonView;
using VeldeVo.ZL.Authority;
using System.Windows.Controls.Primitives;
using VeldeVo.ZL.GARTEREL.Views;
using System.Windows.Threading;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Bussiness.PrintDocument;
using System.Windows;
using VeldeVo.SecDev.Cache;
using DevExpress.Xpf.Core;
using System.Windows.Interop;
using VeldeVo.ZL.IModule.SDK.Model;
using VeldeVo.ZL.CloudService.Services;
using VeldeVo.ZL.DBSqlite.DbHelper;
using VeldeVo.ZL.Library;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class PMBaseViewModel : ViewModelBase
    {
        /// <summary>
        /// 是否是在本地已存在的云端模板
        /// </summary>
        public bool IsLoadCloudTemplateByCache { get; set; }
        
        /// <summary>
        /// 当前触发过节点事件的来源
        /// </summary>
        public static TreeNodeClickSourceType CurTreeNodeClickSource { get; private set; }
        /// <summary>
        /// 设置当前触发过节点事件的来源（是否是在个人空间）
        /// </summary>
        public void SetCurTreeNodeClickSource(TreeNodeClickSourceType sourceType)
        {
            // Writes a static property, so the value is shared across all instances, not kept per
            // view model.
            CurTreeNodeClickSource = sourceType;
        }
        
        /// <summary>
        /// 当前模板方案
        /// </summary>
        public static TemplateTreeNode CurrentTemplateNode { get; private set; }
        /// <summary>
        /// 设置当前模板方案
        /// </summary>
        public void SetCurrentTemplateNode(TemplateTreeNode templateTree)
        {
            CurrentTemplateNode = templateTree;
        }

        #region 提交异常日志
        /// <summary>
        /// 提交异常日志
        /// </summary>
        public void SubmitException(Exception exception)
        {
            // Needs Application.Current.MainWindow to exist for its handle; one level of
            // InnerException is unwrapped, so a wrapper exception reports its inner cause instead.
            SoftService.SubmitException(new WindowInteropHelper(Application.Current.MainWindow).Handle.ToInt32(), ConfigurationManager.SoftInfomation.SoftId, ConfigurationManager.SoftInfomation.AreaId, LockManager.Instance.GetLockName(), exception.InnerException ?? exception);
        }
        #endregion

        #region 检查登录状态

        /// <summary>
        /// 检查登录状态
        /// </summary>
        /// <returns>true已登录 false未登录或未注册</returns>
        public bool CheckLogin()
        {
            //检查登录状态，未登录则跳出登陆界面，没登录则不能继续操作
            if (!ModuleService.Current.CloudService.IsLogined)
            {
                var view = WindowsLoadManager.CreateWindow<LoginView>(Application.Current.MainWindow);
                var result = view.ShowDialog();
                // Returns false only when the login dialog is not confirmed; a confirmed dialog
                // returns true without re-reading IsLogined.
                if (result != true)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 检查文件完整性
        /// <summary>
        /// 本地模板数据文件列表
        /// </summary>
        private FileInfo[] _projectDBFileInfos;

        /// <summary>
        /// 本地模板数据文件列表
        /// </summary>
        public FileInfo[] ProjectDBFileInfos
        {
            get
            {
                // Built on first read and kept until ClearProjectDBFileInfos, so template files
                // added to the folder later are not seen until then.
                if (_projectDBFileInfos == null)
                {
                    string dirPath = string.Format(@"{0}{1}", FileHelper.GetAppPath(), @"ProjectFile\ProjectDB");
                    _projectDBFileInfos = TemplateOperation.GetLocalTemplates(dirPath);
                }
                return _projectDBFileInfos;
            }
        }

        
        /// <summary>
        /// 清空已保存的模板文件列表
        /// </summary>
        public void ClearProjectDBFileInfos()
        {
            // The next read of ProjectDBFileInfos rescans the folder.
            _projectDBFileInfos = null;
        }

        /// <summary>
        /// 获取和本地模板相同Guid的模板路径
        /// </summary>
        /// <param name="packName"></param>
        /// <returns></returns>
        public string GetTemplateDbFilePath(string packName)
        {
            return Functions.GetTemplateDbFilePath(packName);
        }

        /// <summary>
        /// 判断是否在本地模板文件中存在匹配的文件
        /// </summary>
        public TemplateDbHelper IsMatchLocalFile(TemplateInfo templateInfo, ref string dbFilePath, ref bool isMatchLocalFile)
        {
            return IsMatchLocalFile(templateInfo.packGuid, ref dbFilePath, ref isMatchLocalFile);
        }

        /// <summary>
        /// 判断是否在本地模板文件中存在匹配的文件
        /// </summary>
        public TemplateDbHelper IsMatchLocalFile(string tempPackGuid, ref string dbFilePath, ref bool isMatchLocalFile)
        {
            // The path is reset up front, so a caller gets an empty string when nothing matches;
            // isMatchLocalFile is written on both the match and no-match paths.
            dbFilePath = string.Empty;

            foreach (FileInfo info in ProjectDBFileInfos)
            {
                // A helper is opened for each file in turn until the first pack guid match, so
                // with duplicate guids the first file in enumeration order wins.
                TemplateDbHelper dbHelper = new TemplateDbHelper(info.FullName);

                string packGuid = dbHelper.GetPackGuid();
                if (tempPackGuid == packGuid)
                {
                    dbFilePath = info.FullName;
                    isMatchLocalFile = true;
                    return dbHelper;
                }
            }

            isMatchLocalFile = false;
            return null;
        }
        #endregion

        public bool CheckNetWork()
        {
            if (!ModuleService.Current.CloudService.HasNet)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Ok, "当前可能未连接网络，无法连接至云端，出现此问题请检查是否有安装杀毒软件！");
                return false;
            }
            return true;
        }

        public bool IsOtherUserLogined(bool isShowLogin=false)
        {
            // Returns true only when another user's login was detected and the login dialog was
            // not confirmed; after a confirmed login, or with no other login, it returns false.
            if (LoginStatus.Instance.IsOtherUserLogined)
            {
                var view = WindowsLoadManager.CreateWindow<LoginView>(Application.Current.MainWindow);
                var result = view.ShowDialog();
                if (result == true)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        //获取云端模板下载状态
        public DownloadStateType GetCloudTempDownloadState(int localVersion, int version)
        {
            // Version 0 locally means not downloaded: local 0 and cloud 3 gives Download, local 2
            // and cloud 3 gives Updating, and local 3 or 4 against cloud 3 gives Updated.
            if (localVersion < version )
            {
                if (localVersion!=0)
                {
                    return DownloadStateType.Updating;
                }
                return DownloadStateType.Download;
            }
            return DownloadStateType.Updated;
        }
    }
}
