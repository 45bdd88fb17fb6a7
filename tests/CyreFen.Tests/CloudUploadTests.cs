using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VeldeVo.CloudAccess.Tests;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Logic;
using VeldeVo.MainModel.MainUI.CommandExe;
using Xunit;

namespace CyreFen.Tests
{
    /// <summary>
    /// PMCloudExe under Mono: the command runs up to its login window, which is WPF (Mono can't load it, nor the upload event that
    /// sets the WPF main window's flag); the login and the upload that the windows start go through CloudOperateClass.
    /// </summary>
    public class CloudUploadTests : IClassFixture<CloudFixture>
    {
        private readonly CloudFixture _fx;

        public CloudUploadTests(CloudFixture fixture)
        {
            _fx = fixture;
            CloudOperateClass.CloudFileSavePath = Path.Combine(_fx.Folder, "CloudFile");
            Directory.CreateDirectory(CloudOperateClass.CloudFileSavePath);
            CloudOperateClass.CurrentClass().InitData(_fx.IniFile);
        }

        [Fact]
        public void TheCommandExportsThePreviewAndTheModelIsUploadedToTheCloud()
        {
            UIApplication uiapp = MepExportTests.Model(out string dir);
            Document doc = uiapp.ActiveUIDocument.Document;
            string rvt = doc.PathName;
            int used = PmAuthorization.Instance().GetCount("G228");

            string message = "";
            Assert.Equal(Result.Failed, new PMCloudExe().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            Assert.Equal(used + 1, PmAuthorization.Instance().GetCount("G228"));
            // The preview beside the model (the path as the command writes it); its temporary view is gone again.
            Assert.True(File.Exists(Path.GetDirectoryName(rvt) + @"\SubProjectImage.png"));
            Assert.DoesNotContain(new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElements(), v => v.Name == "PM_云同步_临时视图");

            CloudOperateClass cloud = CloudOperateClass.CurrentClass();
            // The reports the upload event looks up by name (it stops with "配置异常" when there are none), and one of them as that
            // event puts it beside the model.
            Assert.Equal(new[] { "土建报表", "安装报表", "P-BIM模型", "碰撞检查", "净高分析" }, cloud.SubProjectConfig.Reports.Select(r => r.Name));
            File.WriteAllText(Path.Combine(dir, "report_cloud.pmdb"), "安装报表");
            Assert.False(cloud.Login("designer", "wrong", false, out string msg, out int result));
            Assert.True(cloud.Login("designer", "pw-123", false, out msg, out result));
            Assert.True(UserTicket.Current.IsLogined);
            CloudOperateClass.ProjectId = _fx.ProjectId.ToString();
            CloudOperateClass.ProjectFilePath = rvt;
            int uploaded = int.MinValue;
            using (var done = new ManualResetEventSlim())
            {
                CloudOperateClass.CloudResultDelegate handle = (r, failed) => { uploaded = r; done.Set(); };
                cloud.CloudResultHandle += handle;
                cloud.ProjectSynchronous(true);
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "no result from the upload");
                cloud.CloudResultHandle -= handle;
            }
            Assert.Equal(0, uploaded);
            Assert.Contains(_fx.Server.Data.SubProjects, s => s.Info.ProjectId == _fx.ProjectId && s.Info.SubProjectName == "办公楼.rvt");
            var stored = Directory.GetFiles(Path.Combine(_fx.Folder, "server"), "*", SearchOption.AllDirectories).Select(File.ReadAllBytes).ToList();
            Assert.Contains(stored, b => b.SequenceEqual(File.ReadAllBytes(rvt)));
            // The report goes up as the installation report data its configuration names.
            Assert.Equal((int)eFileType.ProjectReportDataFile, _fx.Server.Data.Nodes.Single(n => n.Node.NodeName == "report_cloud.pmdb").Revisions.Last().ProjectFile.FileTypeId);
            // The preview goes up as the sub-project image.
            Assert.Equal((int)eFileType.SubProjectImageFile, _fx.Server.Data.Nodes.Single(n => n.Node.NodeName == "SubProjectImage.png").Revisions.Last().ProjectFile.FileTypeId);
        }

        [Fact]
        public void OnAnUnsavedModelTheCommandSaysSoOverTheHostWindowAndEnds()
        {
            RevitHost.MainWindow.Create();
            Document doc = RevitHost.SampleModel.Build(new Autodesk.Revit.ApplicationServices.Application("2018"), false);
            var uiapp = new UIApplication(doc.Application);
            uiapp.ActivateDocument(doc);
            string message = "";
            using (new RevitHost.DialogUser(new Queue<string>()))
            {
                Assert.Equal(Result.Succeeded, new PMCloudExe().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            }
        }
    }
}
