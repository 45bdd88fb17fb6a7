using System;
using System.IO;
using System.Linq;
using System.Threading;
using VeldeVo.CloudAccess.Tests;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Logic;
using Xunit;

namespace VeldeVo.Common.CloudLink.Tests
{
    /// <summary>
    /// CloudOperateClass as the cloud windows drive it: login, the upload CloudSyncLogic starts and the download DownloadProjectLogic starts.
    /// The windows themselves derive from WPF classes, which Mono cannot load.
    /// </summary>
    public class CloudOperateClassTests : IClassFixture<CloudFixture>
    {
        private readonly CloudFixture _fx;
        private readonly CloudOperateClass _cloud;

        public CloudOperateClassTests(CloudFixture fixture)
        {
            _fx = fixture;
            CloudOperateClass.CloudFileSavePath = Path.Combine(_fx.Folder, "CloudFile");
            Directory.CreateDirectory(CloudOperateClass.CloudFileSavePath);
            _cloud = CloudOperateClass.CurrentClass();
            _cloud.InitData(_fx.IniFile);
        }

        /// <summary>
        /// Starts a transfer and waits for the result the windows get through CloudResultHandle.
        /// </summary>
        private int WaitResult(Action start)
        {
            int result = int.MinValue;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                CloudOperateClass.CloudResultDelegate handle = (r, failed) => { result = r; done.Set(); };
                _cloud.CloudResultHandle += handle;
                try
                {
                    start();
                    Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "no result from the transfer");
                }
                finally
                {
                    _cloud.CloudResultHandle -= handle;
                }
            }
            return result;
        }

        [Fact]
        public void LoginChecksThePassword()
        {
            string msg;
            int result;
            Assert.False(_cloud.Login("designer", "wrong", false, out msg, out result));
            Assert.Equal(OperateResult.LogInFailed, result);
            Assert.False(UserTicket.Current.IsLogined);

            Assert.True(_cloud.Login("designer", "pw-123", false, out msg, out result));
            Assert.True(UserTicket.Current.IsLogined);
            Assert.True(UserTicket.Current.IsAccessCloudValidate);
            Assert.Equal("设计师", UserTicket.Current.UserName);
            Assert.Equal(_fx.UserId.ToString(), UserTicket.Current.UserId);
            // The login form finds the user again in UIData.ini.
            Assert.Equal(_fx.UserId.ToString(), new IniFileHelp(Path.Combine(CloudOperateClass.CloudFileSavePath, "UIData.ini")).GetString("LoginFormUIData", "UserId", ""));
        }

        [Fact]
        public void UploadedProjectFolderComesBackEqual()
        {
            string msg;
            int result;
            Assert.True(_cloud.Login("designer", "pw-123", false, out msg, out result));
            string dir = Path.Combine(_fx.Folder, "project-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "报表"));
            File.WriteAllBytes(Path.Combine(dir, "办公楼.rvt"), Enumerable.Range(0, 180000).Select(i => (byte)(i * 7)).ToArray());
            File.WriteAllBytes(Path.Combine(dir, "SubProjectModelData.pbim"), Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            File.WriteAllText(Path.Combine(dir, "报表", "净高分析.ini"), "[Height]\r\nMin=2.8");

            CloudOperateClass.ProjectId = _fx.ProjectId.ToString();
            CloudOperateClass.ProjectFilePath = Path.Combine(dir, "办公楼.rvt");
            CloudOperateClass.VersionRemark = "第一版";
            Assert.Equal(0, WaitResult(() => _cloud.ProjectSynchronous(true)));

            // The sub-project is named after the project file; its id and the model file's node come back from Synchronous.xml.
            Guid subProjectId = _fx.Server.Data.SubProjects.Single(s => s.Info.ProjectId == _fx.ProjectId && s.Info.SubProjectName == "办公楼.rvt").Info.SubProjectId.Value;
            Assert.Equal(subProjectId.ToString(), CloudOperateClass.SubProjectId);
            Assert.True(CloudOperateClass.IsExsitModelFile);
            Assert.Equal("SubProjectModelData.pbim", _fx.Server.Data.FindNode(Guid.Parse(CloudOperateClass.NodeId)).Node.NodeName);
            Assert.Equal("第一版", _fx.Server.Data.SubProjects.Single(s => s.Info.SubProjectId == subProjectId).Revisions.Last().Remark);

            string copy = Path.Combine(_fx.Folder, "download-" + Guid.NewGuid().ToString("N"));
            Assert.Equal(0, WaitResult(() => _cloud.DownLoadSubProject("办公楼.rvt", _fx.ProjectId.ToString(), subProjectId.ToString(), copy)));
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => Path.GetFileName(f) != "Synchronous.xml"))
                Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(copy + file.Substring(dir.Length)));
        }
    }
}
