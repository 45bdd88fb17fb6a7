using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using VeldeVo.CloudAccess.Tests;
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.BLL.WebApiAgency;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.Extension;
using VeldeVo.CloudStandInServer;
using Xunit;

namespace VeldeVo.CloudClient.ViewModel.Tests
{
    /// <summary>
    /// The client view models against the stand-in server, after the plug-in's login through CloudAccess.
    /// </summary>
    public class ViewModelTests : IClassFixture<CloudFixture>
    {
        private readonly CloudFixture _fx;

        public ViewModelTests(CloudFixture fixture)
        {
            _fx = fixture;
            Assert.Equal(0, _fx.LogIn(_fx.NewCloudAccess(), "designer", "pw-123").OperateResult);
        }

        private static void WaitFor(Func<bool> condition)
        {
            Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(30)), "the view model did not finish");
        }

        [Fact]
        public void ProjectManagementLoadsTheUsersProjectsPageByPage()
        {
            UserRecord designer = _fx.Server.Data.Users.Single(u => u.Account == "designer");
            _fx.Server.Data.AddProject("住宅楼", designer.Id);
            _fx.Server.Data.AddProject("厂房", designer.Id);
            _fx.Server.Data.AddProject("别人的项目", _fx.Server.Data.Users.Single(u => u.Account == "viewer").Id);
            GlobalClientObject.Session.CurrentLoginUser.UserCurProject = null;

            ManagementProjectViewModel vm = new ManagementProjectViewModel { PageSize = 2 };
            int loaded = 0;
            vm.loadedEvent += () => Interlocked.Increment(ref loaded);
            vm.LoadRemoteSourceAsync();
            WaitFor(() => loaded == 1);
            Assert.Equal(2, vm.ItemSource.Count);
            Assert.Equal(3, vm.TotalCount);
            vm.LoadRemoteSourceAsync();
            WaitFor(() => loaded == 2);

            Assert.Equal(new[] { "办公楼", "住宅楼", "厂房" }, vm.ItemSource.Select(p => p.pjName));
            // With no current project the first listed one becomes current.
            Assert.Equal(_fx.ProjectId, GlobalClientObject.Session.CurrentLoginUser.UserCurProject.ProjectID);
        }

        [Fact]
        public void FileVersionsOfANodeAreListedNewestFirst()
        {
            NodeRecord node;
            lock (_fx.Server.Data.Sync)
            {
                SubProjectRecord subProject = _fx.Server.Data.NewSubProject(_fx.ProjectId, "结构.pbim", CloudFixture.SoftId, _fx.Server.Data.Users.Single(u => u.Account == "designer"));
                node = _fx.Server.Data.NewNode(new mNode { ProjectID = _fx.ProjectId, SubProjectID = subProject.Info.SubProjectId, NodeName = "柱.dwg", NodeType = (int)eNodeType.FileNode }, _fx.Server.Data.FindNode(subProject.NodeId));
                node.Revisions.Add(new mNodeRevisionExt { NodeRevisionId = 1, IsCurrent = 0, ProjectFile = new mProjectFileExt { FileID = Guid.NewGuid(), FileName = "柱.dwg", FileSize = 100 } });
                node.Revisions.Add(new mNodeRevisionExt { NodeRevisionId = 2, IsCurrent = 1, ProjectFile = new mProjectFileExt { FileID = Guid.NewGuid(), FileName = "柱.dwg", FileSize = 120 } });
            }

            mResult<mProjectFileExt> versions = new FileVersionViewModel().LoadHistoryVersionList(node.Node.NodeID.Value, _fx.ProjectId);
            Assert.True(versions.Success);
            Assert.Equal(new long?[] { 2, 1 }, versions.Items.Select(f => f.NodeRevisionId));
            Assert.Equal(new long?[] { 120, 100 }, versions.Items.Select(f => f.FileSize));
            Assert.All(versions.Items, f => Assert.True(f.EnabledDownloadButton));
            Assert.All(versions.Items, f => Assert.Equal("Drawing.png", f.Icon));
        }

        [Fact]
        public void SubmittedProblemIsHeldByTheServerAndListedBack()
        {
            ProblemViewModel vm = new ProblemViewModel(true) { submitName = "张三", submitContact = "13800000000", Email = "zhang@example.com", description = "模型打不开" };
            vm.SubmitProblemAsync();
            WaitFor(() => _fx.Server.Data.Problems.Count == 1 && !vm.Busy);
            mProblem held = _fx.Server.Data.Problems.Single();
            Assert.Equal("张三", held.subName);
            Assert.Equal("13800000000", held.contact);
            Assert.Equal("zhang@example.com", held.Email);
            Assert.Equal("模型打不开", held.description);

            vm.FetchMoreDataCommand.Execute(null);
            WaitFor(() => vm.ItemsSource.Count == 1 && !vm.Busy);
            Assert.Equal("模型打不开", vm.ItemsSource.Single().description);
            Assert.Equal(2, vm.CurPage);
        }

        [Fact]
        public void ADeletedSubProjectIsInTheRecycleBinAndTheLogAndIsRestored()
        {
            SubProjectRecord subProject;
            lock (_fx.Server.Data.Sync)
                subProject = _fx.Server.Data.NewSubProject(_fx.ProjectId, "给排水.pbim", CloudFixture.SoftId, _fx.Server.Data.Users.Single(u => u.Account == "designer"));
            Assert.True(SubProjectBll.Instance.DeleteSubProject(subProject.Info.SubProjectId.Value).Success);

            // The search ProjectLogViewModel.SearchRemoteSource sends (Mono can't load that view model: its properties are WPF Visibility).
            mResult<ProjectLog> log = ProjectLogApiAgency.GetList(new ProjectLogSearchModel { PageSize = 30, CurPage = 1, LogType = (int)eProjectLogType.SubProject, CoId = GlobalClientObject.Session.CurrentLoginUser.CoId });
            Assert.Contains(log.Items, l => l.LogContent == "删除工程 给排水.pbim" && l.Creator == "设计师" && l.ProjectName == "办公楼");

            // The page RecycleBinViewModel.Load asks for (Mono's WindowsBase lacks the Dispatcher.Invoke(Action) that Load goes on with); the view model restores.
            mResult<RecycleBin> bin = WebApiAgencyBase.GetRemoteSource<mResult<RecycleBin>, object>("RecycleBin?" + new RecycleBin { CurPage = 1, PageSize = 10 }.SerToUrlParam(), HttpMethod.Get, null);
            RecycleBin item = Assert.Single(bin.Items, i => i.BusinessName == "给排水.pbim");
            Assert.Equal(1, bin.TotalCount);
            new RecycleBinViewModel().MI_RestoreCurrentItem(new[] { item });
            Assert.False(subProject.IsDeleted);
            Assert.Empty(_fx.Server.Data.RecycleBin);
        }
    }
}
