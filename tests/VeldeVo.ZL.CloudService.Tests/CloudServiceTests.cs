using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using VeldeVo.ZL.CloudService;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Services;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.CloudStandInServer;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.Tests;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.IModule.SDK.Request;
using VeldeVo.ZL.Service.Configuration;
using Xunit;

namespace VeldeVo.ZL.CloudService.Tests
{
    /// <summary>
    /// The cloud service (the MEF export CloudServiceImpl) against the stand-in server on loopback,
    /// which the tests fill with accounts, projects and templates. The client finds the server
    /// through the system database settings SecretUrl, CloudUrl and CloudAesIv.
    /// </summary>
    public class CloudServiceTests : IDisposable
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "VeldeVo.ZL.CloudService.Tests", Guid.NewGuid().ToString("N"));
        private static readonly ZLCloudServer Server;
        private readonly ICloudService _cloud = new CloudServiceImpl();

        static CloudServiceTests()
        {
            TestDb.NewFile();
            File.Delete(Variable.SystemDbFile);
            Directory.CreateDirectory(Path.GetDirectoryName(Variable.SystemDbFile));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Server = new ZLCloudServer(new ZLServerSettings
            {
                Port = port,
                AesIv = Guid.NewGuid().ToString("N").Substring(0, 16),
                LoginKey = Guid.NewGuid().ToString("N"),
                DataFolder = Path.Combine(Folder, "server")
            });
            Server.Start();
            ConfigurationManager.SoftInfomation.SecretUrl = Server.SecretUrl;
            ConfigurationManager.SoftInfomation.CloudUrl = Server.CloudUrl;
            ConfigurationManager.SoftInfomation.CloudAesIv = Server.Settings.AesIv;
        }

        public void Dispose()
        {
            _cloud.Logout();
        }

        private Account LoggedIn(string loginNo)
        {
            var account = Server.Data.AddAccount(loginNo, "pwd-" + loginNo, "name " + loginNo, 1 << 30);
            Assert.True(_cloud.Login(loginNo, "pwd-" + loginNo, false, out string msg), msg);
            return account;
        }

        [Fact]
        public void Login_WithTheServersAccount_Succeeds_AndAWrongPasswordIsRefused()
        {
            Server.Data.AddAccount("zhang", "secret", "Zhang San", 5000);

            Assert.False(_cloud.Login("zhang", "wrong", false, out string msg));
            Assert.Equal("登陆失败", msg);
            Assert.False(_cloud.IsLogined);

            Assert.True(_cloud.Login("zhang", "secret", false, out msg));
            Assert.True(_cloud.IsLogined);
            Assert.Equal("Zhang San", _cloud.GetUserInfo().UserName);
            Assert.Equal(5000, _cloud.GetUserSpace().TotalSpace);
        }

        [Fact]
        public void ProjectList_ShowsTheProjectsOfTheLoggedInAccount()
        {
            var other = Server.Data.AddAccount("other", "x", "other", 1);
            Server.Data.AddProject(other, "not mine", "g0");
            var account = LoggedIn("li");
            var project = Server.Data.AddProject(account, "bridge", "g1");

            var list = _cloud.GetProjectList();

            Assert.Equal(new[] { "bridge" }, list.Select(p => p.ProjectName));
            Assert.Equal(project.PjId, list[0].PjId);
            Assert.Equal("g1", list[0].LocalPjId);
        }

        /// <summary>
        /// A local project with two nodes, one data row and that row's data file (Datas/d1.log).
        /// </summary>
        private static ProjectDbContext LocalProject(string folder)
        {
            Directory.CreateDirectory(Path.Combine(folder, "Datas"));
            File.WriteAllText(Path.Combine(folder, "Datas", "d1.log"), "cell data of d1");
            var db = new ProjectDbContext(Path.Combine(folder, "tower.zl"));
            db.PackInfoMge.Add(new DbProjectPackInfo { Id = "pack", PackName = "tower", PackGuid = "guid-" + folder.GetHashCode() });
            db.NodesMge.Add(new DbProjectNodes { Id = "root", NodeId = "root", NodeName = "tower", TypeId = 1, ProjectId = "root" });
            db.NodesMge.Add(new DbProjectNodes { Id = "n1", NodeId = "n1", ParentId = "root", NodeName = "table 1", TypeId = 30, ProjectId = "root", OrderId = 1 });
            db.DatasMge.Add(new DbProjectDatas { Id = "d1", NodeId = "n1", DataName = "table 1", CellPath = "d1.cll" });
            return db;
        }

        /// <summary>
        /// What a sync does with each table (CloudProjectOper.ProcessTableData): a PackDataOper for
        /// the table, whose state is chosen by the operation type.
        /// </summary>
        private static void Transfer(ProjectDbContext db, int pjId, double version, PackDataOperType operType)
        {
            foreach (var table in new[] { new PackTable { TableId = 0, TableName = "File", TableType = PackTableType.FileTable },
                                          new PackTable { TableId = 2, TableName = "PackInfo", TableType = PackTableType.GeneralTable },
                                          new PackTable { TableId = 9, TableName = "Nodes", TableType = PackTableType.NodeTreeTable },
                                          new PackTable { TableId = 10, TableName = "Datas", TableType = PackTableType.GeneralTable } })
            {
                new PackDataOper(new PackDataOperRange { TableId = table.TableId, TableName = table.TableName, TableType = table.TableType, OperType = operType }, db, pjId, version).Execute();
            }
        }

        [Fact]
        public void ProjectTablesAndDataFiles_UploadAndDownloadBackEqual()
        {
            var account = LoggedIn("wang");
            var project = Server.Data.AddProject(account, "tower", "guid-tower");
            using (var db = LocalProject(Path.Combine(Folder, "local")))
            {
                // The lock an upload takes first (CloudProjectOper.GetProjectLock) gives the version it writes.
                var lockReply = new WebReqBehavior().Post("ProLockCheckKeep", new ReqEntityGetLock { pjId = project.PjId });
                double version = JsonHelper.DeserializeObject<ReqRespData<RespEntityGetLock>>(lockReply).Content.version;
                Transfer(db, project.PjId, version, PackDataOperType.UploadAll);
            }
            Assert.Equal(1, _cloud.GetProjectList().Single().FileCount);

            string downloaded = Path.Combine(Folder, "download");
            Directory.CreateDirectory(Path.Combine(downloaded, "Datas"));
            using (var db = new ProjectDbContext(Path.Combine(downloaded, "tower.zl")))
            {
                Transfer(db, project.PjId, 0, PackDataOperType.DownloadAll);

                Assert.Equal(new[] { "root", "n1" }, db.NodesMge.Get(n => true).OrderBy(n => n.OrderId).Select(n => n.Id));
                Assert.Equal("root", db.NodesMge.Get("n1").ParentId);
                Assert.Equal("d1.cll", db.DatasMge.Get("d1").CellPath);
                Assert.Equal("tower", db.PackInfoMge.GetPackName());
            }
            Assert.Equal("cell data of d1", File.ReadAllText(Path.Combine(downloaded, "Datas", "d1.log")));
        }

        /// <summary>
        /// A whole upload (StartSync of a project the cloud lacks) creates the cloud project and then
        /// stops where the copy's sync triggers are dropped: the table key of the pack info triggers
        /// is one of the code's hidden strings, which this build does not decode. The temporary copy
        /// is removed again, and deleting the cloud project takes it off the list.
        /// </summary>
        [Fact]
        public void WholeUpload_StopsAtTheHiddenTriggerKey_AndDeleteRemovesTheCloudProject()
        {
            LoggedIn("qian");
            string temp = Path.Combine(Folder, "sync");
            using (var db = LocalProject(Path.Combine(Folder, "local2")))
            {
                Assert.Equal(CloudUpdateStatus.Fail, _cloud.StartSync(db, temp, out string msg));
            }
            Assert.False(Directory.Exists(temp));
            var info = _cloud.GetProjectList().Single();
            Assert.Equal("tower", info.ProjectName);

            Assert.True(_cloud.DeleteProject(info.PjId));
            Assert.Empty(_cloud.GetProjectList());
            Assert.False(_cloud.DeleteProject(info.PjId));
        }

        /// <summary>
        /// A whole download (DownloadProject) fetches every table, then, in Finish, creates the sync
        /// triggers table by table: those of the attachment and project tree tables are made, and it stops
        /// at the pack info triggers, whose table key is one of the code's hidden strings. Everything rolls
        /// back and the temporary folder is removed. Meanwhile the tables go into the temporary project
        /// database named as CloudProjectViewModel opens it after a download: the project name with the
        /// project database extension.
        /// </summary>
        [Fact]
        public void WholeDownload_StopsAtTheHiddenTriggerKeyOfThePackInfo()
        {
            var account = LoggedIn("sun");
            var project = Server.Data.AddProject(account, "tower", "guid-sun");
            using (var db = LocalProject(Path.Combine(Folder, "local3")))
            {
                var lockReply = new WebReqBehavior().Post("ProLockCheckKeep", new ReqEntityGetLock { pjId = project.PjId });
                Transfer(db, project.PjId, JsonHelper.DeserializeObject<ReqRespData<RespEntityGetLock>>(lockReply).Content.version, PackDataOperType.UploadAll);
            }
            var log = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(log);
            string temp = Path.Combine(Folder, "whole");
            var files = new System.Collections.Generic.HashSet<string>();
            SyncProgressEvent progress = (stage, total, current) => files.UnionWith(Directory.Exists(temp) ? Directory.GetFiles(temp).Select(Path.GetFileName) : new string[0]);
            _cloud.SyncEvent += progress;

            Assert.False(_cloud.DownloadProject(temp, _cloud.GetProjectList().Single(), out string msg));
            _cloud.SyncEvent -= progress;
            Assert.Contains("tower" + Constant.Exts.ProjectDataBase, files);

            var error = log.GetEvents().First(e => e.ExceptionObject is AggregateException).ExceptionObject.GetBaseException();
            Assert.IsType<NotSupportedException>(error);
            Assert.Contains("63204", error.Message);
            Assert.False(Directory.Exists(temp));
        }

        [Fact]
        public void TemplateList_AndATemplateDownload_ComeBack()
        {
            LoggedIn("zhao");
            string file = Path.Combine(Folder, "templates", "road.zlt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "road template");
            Server.Data.AddArea("33", "Zhejiang");
            Server.Data.AddSpeciality("road", "Road");
            Server.Data.AddTemplate(new Template { PackId = "p7", AreaCode = "33", SpecCode = "road", PackName = "Road works", PackVersion = "2", FilePath = file });
            Server.Data.AddTemplate(new Template { PackId = "p8", AreaCode = "11", SpecCode = "road", PackName = "Elsewhere", FilePath = file });
            var templates = (ICloudTemplateService)_cloud;

            Assert.Equal("Zhejiang", templates.GetAreaList(new GetAreaListRequest()).AreaInfoList.Single().areaName);
            var list = templates.GetTemplateList(new GetTemplateListRequest { areaCode = "33", specCode = "road" });
            Assert.True(list.IsSuccess, list.ErrorMeg);
            Assert.Equal(new[] { "Road works" }, list.TemplateList.Select(t => t.packName));

            var path = templates.GetTemplatePath(new GetTemplatePathRequest { packId = "p7" });
            Assert.True(path.IsSuccess, path.ErrorMeg);
            Assert.Equal("13", path.DownloadInfo.maxSize);
            using (var client = new WebClient())
            {
                Assert.Equal("road template", client.DownloadString(path.DownloadInfo.url));
            }
            Assert.False(templates.GetTemplatePath(new GetTemplatePathRequest { packId = "none" }).IsSuccess);
        }
    }
}
