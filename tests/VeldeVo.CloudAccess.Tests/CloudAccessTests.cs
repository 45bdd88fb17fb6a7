using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudCommon.Model;
using VeldeVo.CloudStandInServer;
using VeldeVo.Common;
using Xunit;

namespace VeldeVo.CloudAccess.Tests
{
    public class CloudAccessTests : IClassFixture<CloudFixture>
    {
        private readonly CloudFixture _fx;

        public CloudAccessTests(CloudFixture fixture)
        {
            _fx = fixture;
        }

        private CloudAccess LoggedIn()
        {
            CloudAccess cloud = _fx.NewCloudAccess();
            Assert.Equal((int)ErrorInfoCode.Success, _fx.LogIn(cloud, "designer", "pw-123").OperateResult);
            return cloud;
        }

        /// <summary>
        /// Runs a file task and waits for its final result (success, error or cancel).
        /// </summary>
        private static PmFileOperateResultArgs WaitResult(Func<FileOperateResultHandle, string> start, out string result)
        {
            PmFileOperateResultArgs final = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                result = start((sender, e) =>
                {
                    if (e.ResultType == ResultType.Success || e.ResultType == ResultType.Error || e.ResultType == ResultType.Canceled)
                    {
                        final = e;
                        done.Set();
                    }
                });
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "no result from the file task");
            }
            return final;
        }

        private Guid NewSubProject(CloudAccess cloud, string name)
        {
            NewSubProjectResultModel created = _fx.Call<NewSubProjectResultModel>(cloud.NewSubProject, new NewSubProjectOperateModel { ProjectId = _fx.ProjectId, SubProjectFileName = name });
            Assert.Equal((int)ErrorInfoCode.Success, created.OperateResult);
            return created.SubProjectId;
        }

        [Fact]
        public void LogInChecksPasswordAndSoftPower()
        {
            CloudAccess cloud = _fx.NewCloudAccess();
            Assert.Equal(OperateResult.LogInFailed, _fx.LogIn(cloud, "designer", "wrong").OperateResult);
            // The server grants no soft power to "viewer", so its haspower answer refuses the login.
            Assert.Equal(OperateResult.NoPrivilege, _fx.LogIn(cloud, "viewer", "pw-456").OperateResult);
            Assert.DoesNotContain(_fx.Server.Data.Sessions.Values, s => s.User.Account == "viewer");

            List<string> before = _fx.Server.Data.Sessions.Keys.ToList();
            LogInResultModel result = _fx.LogIn(cloud, "designer", "pw-123");
            Assert.Equal((int)ErrorInfoCode.Success, result.OperateResult);
            Assert.Equal("设计师", result.TrueName);
            Assert.Equal(_fx.UserId.ToString(), result.UserId);
            string token = Assert.Single(_fx.Server.Data.Sessions.Keys.Except(before));
            cloud.LogOut(null);
            Assert.DoesNotContain(token, _fx.Server.Data.Sessions.Keys);
        }

        [Fact]
        public void ProjectsAndNewSubProjectAreListed()
        {
            CloudAccess cloud = LoggedIn();
            GetProjectListInfoResultModel projects = _fx.Call<GetProjectListInfoResultModel>(cloud.GetProjectListInfo, new GetProjectListInfoOperateModel());
            Assert.Equal("办公楼", Assert.Single(projects.ProjectList, p => p.ProjectId == _fx.ProjectId).ProjectName);

            Guid subProjectId = NewSubProject(cloud, "结构.pbim");
            GetSubProjectListInfoResultModel list = _fx.Call<GetSubProjectListInfoResultModel>(cloud.GetSubProjectListInfo, new GetSubProjectListInfoOperateModel { ProjectId = _fx.ProjectId });
            SubProjectModel listed = Assert.Single(list.SubProjectModelList, s => s.SubProjectId == subProjectId);
            Assert.Equal("结构.pbim", listed.SubProjectName);
            Assert.Equal(_fx.Server.Data.SubProjects.Single(s => s.Info.SubProjectId == subProjectId).NodeId, listed.SubProjectNodeId);

            // A second sub-project of the same name is refused by the server.
            NewSubProjectResultModel again = _fx.Call<NewSubProjectResultModel>(cloud.NewSubProject, new NewSubProjectOperateModel { ProjectId = _fx.ProjectId, SubProjectFileName = "结构.pbim" });
            Assert.Equal(OperateResult.SubProjectNameExsist, again.OperateResult);
            cloud.LogOut(null);
        }

        [Fact]
        public void SubProjectLocksAndUnlocks()
        {
            CloudAccess cloud = LoggedIn();
            Guid subProjectId = NewSubProject(cloud, "给排水.pbim");
            LockSubProjectResultModel locked = _fx.Call<LockSubProjectResultModel>(cloud.LockSubProject, new LockSubProjectOperateModel { SubProjectId = subProjectId });
            Assert.Equal((int)ErrorInfoCode.Success, locked.OperateResult);
            Assert.Equal(SubProjectLockState.ManualLocked, locked.SubProjectLockInfo.LockState);
            Assert.Equal("设计师", locked.SubProjectLockInfo.LockUserName);

            GetSubProjectInfoResultModel info = _fx.Call<GetSubProjectInfoResultModel>(cloud.GetSubProjectInfo, new GetSubProjectInfoOperateModel { SubProjectId = subProjectId });
            Assert.Equal(SubProjectLockState.ManualLocked, info.SubProjectLockInfo.LockState);

            Assert.Equal((int)ErrorInfoCode.Success, _fx.Call<UnLockSubProjectResultModel>(cloud.UnLockSubProject, new UnLockSubProjectOperateModel { SubProjectId = subProjectId }).OperateResult);
            Assert.Equal((int)SubProjectLockState.UnLocked, _fx.Server.Data.SubProjects.Single(s => s.Info.SubProjectId == subProjectId).Info.LockState);
            cloud.LogOut(null);
        }

        [Fact]
        public void SyncUploadsFileInChunksAndItComesBackEqual()
        {
            CloudAccess cloud = LoggedIn();
            Guid subProjectId = NewSubProject(cloud, "暖通.pbim");
            Guid subProjectNodeId = _fx.Server.Data.SubProjects.Single(s => s.Info.SubProjectId == subProjectId).NodeId;

            BeginUpdateSubProjectResultModel begun = _fx.Call<BeginUpdateSubProjectResultModel>(cloud.BeginUpdateSubProject, new BeginUpdateSubProjectOperateModel { SubProjectId = subProjectId, Remark = "第一次提交" });
            Assert.Equal((int)ErrorInfoCode.Success, begun.OperateResult);
            Assert.Equal(2, begun.NewestRevision);

            // 200000 bytes go up as four 64 KiB range posts.
            byte[] content = Enumerable.Range(0, 200000).Select(i => (byte)(i * 31 % 251)).ToArray();
            string local = Path.Combine(_fx.Folder, "model-" + Guid.NewGuid().ToString("N") + ".pbim");
            File.WriteAllBytes(local, content);
            string response;
            PmFileOperateResultArgs uploaded = WaitResult(handle => cloud.UploadFile(_fx.Encrypt(new UploadFileOperateModel
            {
                ProjectId = _fx.ProjectId, SubProjectId = subProjectId, ParentNodeId = subProjectNodeId,
                FileToUpload = local, SubProjectFilePath = _fx.Folder, FileType = eFileType.ModelFile, FileNodeRevisionId = begun.NewestRevision
            }), null, handle), out response);
            Assert.Equal(ResultType.Success, uploaded.ResultType);
            Assert.Equal(0, uploaded.OperateResult);

            Assert.Equal((int)ErrorInfoCode.Success, _fx.Call<EndUpdateSubProjectResultModel>(cloud.EndUpdateSubProject, new EndUpdateSubProjectOperateModel { SubProjectId = subProjectId, RevisionId = (int)begun.NewestRevision }).OperateResult);
            // GetSubProjectRevisionList is not used here: its BLL has an overload taking a WPF Visibility, which Mono cannot load.
            GetSubProjectInfoResultModel info = _fx.Call<GetSubProjectInfoResultModel>(cloud.GetSubProjectInfo, new GetSubProjectInfoOperateModel { SubProjectId = subProjectId });
            Assert.Equal(begun.NewestRevision, info.LatestRevision);
            Assert.Equal("第一次提交", info.RevisionRemark);
            Assert.Equal(SubProjectLockState.UnLocked, info.SubProjectLockInfo.LockState);
            GetSubProjectRevisionResultModel revision = _fx.Call<GetSubProjectRevisionResultModel>(cloud.GetSubProjectRevision, new GetSubProjectRevisionOperateModel { SubProjectId = subProjectId });
            Assert.Equal((int)ErrorInfoCode.Success, revision.OperateResult);
            Assert.Equal(begun.NewestRevision, revision.RevisionData.SubProjectRevisionId);
            Assert.Equal("第一次提交", revision.RevisionData.RevisionRemark);

            GetSubProjectFileListResultModel files = _fx.Call<GetSubProjectFileListResultModel>(cloud.GetSubProjectFileList, new GetSubProjectFileListOperateModel { ProjectId = _fx.ProjectId, SubProjectId = subProjectId, SubProjectRevisionId = (int)begun.NewestRevision });
            CloudFileModel file = Assert.Single(files.FileList, f => f.FileName == Path.GetFileName(local));
            Assert.Equal(content.Length, file.FileSize);
            Assert.Equal(BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(content)).Replace("-", ""), file.FileMd5, ignoreCase: true);
            Assert.Equal(content, File.ReadAllBytes(_fx.Server.StoredFile(file.FileBucket, file.FileKey)));

            string back = Path.Combine(_fx.Folder, "back-" + Guid.NewGuid().ToString("N") + ".pbim");
            PmFileOperateResultArgs downloaded = WaitResult(handle => cloud.DownloadFile(_fx.Encrypt(new DownloadFileOperateModel
            {
                SubProjectId = subProjectId, NodeId = file.NodeId.Value, FileToDownload = back, Filebucket = file.FileBucket, FileKey = file.FileKey, FileMd5 = file.FileMd5, CheckMd5 = true
            }), null, handle), out response);
            Assert.Equal(ResultType.Success, downloaded.ResultType);
            Assert.Equal(content, File.ReadAllBytes(back));

            PmFileOperateResultArgs deleted = WaitResult(handle => cloud.DeleteFile(_fx.Encrypt(new DeleteFileOperateModel { SubProjectId = subProjectId, NodeId = file.NodeId.Value, Filebucket = file.FileBucket, FileKey = file.FileKey }), handle), out response);
            Assert.Equal(ResultType.Success, deleted.ResultType);
            files = _fx.Call<GetSubProjectFileListResultModel>(cloud.GetSubProjectFileList, new GetSubProjectFileListOperateModel { ProjectId = _fx.ProjectId, SubProjectId = subProjectId });
            Assert.DoesNotContain(files.FileList, f => f.FileName == Path.GetFileName(local));
            Assert.Contains(_fx.Server.Data.RecycleBin, r => r.Item.BusinessName == Path.GetFileName(local) && r.Item.FileSize == content.Length);
            cloud.LogOut(null);
        }

        [Fact]
        public void SyncSubProjectUploadsChangedFilesAndDownloadsIntoAnotherFolder()
        {
            CloudAccess cloud = LoggedIn();
            string dir = Path.Combine(_fx.Folder, "sync-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            string model = Path.Combine(dir, "SubProjectModelData.pbim"), note = Path.Combine(dir, "sub", "note.txt");
            File.WriteAllBytes(model, Enumerable.Range(0, 150000).Select(i => (byte)i).ToArray());
            File.WriteAllText(note, "v1");
            Func<PmFileOperateResultArgs> sync = () =>
            {
                string response;
                return WaitResult(handle => cloud.SyncSubProject(_fx.Encrypt(new SyncSubProjectOperateModel
                {
                    ProjectId = _fx.ProjectId, SubProjectFileName = model, IsSyncLock = true, IsSyncUpload = true, IsSyncDownload = true, RevisionRemark = "同步"
                }), null, handle), out response);
            };

            Assert.Equal(ResultType.Success, sync().ResultType);
            SubProjectRecord subProject = _fx.Server.Data.SubProjects.Single(s => s.Info.SubProjectName == "SubProjectModelData" && s.Info.ProjectId == _fx.ProjectId);
            Assert.Contains(subProject.Info.SubProjectId.ToString(), File.ReadAllText(Path.Combine(dir, "Synchronous.xml")));
            Func<string, NodeRecord> node = name => _fx.Server.Data.Nodes.Single(n => n.Node.SubProjectID == subProject.Info.SubProjectId && n.Node.NodeName == name);
            Assert.Equal("sub", node("note.txt").Revisions.Single().ProjectFile.FilePath);
            Assert.Equal((int)SubProjectLockState.UnLocked, subProject.Info.LockState);

            File.WriteAllText(note, "v2");
            Assert.Equal(ResultType.Success, sync().ResultType);
            long latest = subProject.Revisions.Max(r => r.SubProjectRevisionId.Value);
            Assert.Equal(new[] { latest - 1, latest }, node("note.txt").Revisions.Select(r => r.NodeRevisionId.Value));
            Assert.Single(node("SubProjectModelData.pbim").Revisions);
            Assert.Equal("v2", File.ReadAllText(_fx.Server.StoredFile(node("note.txt").Revisions.Last().ProjectFile.FileBucket, node("note.txt").Revisions.Last().ProjectFile.FileKey)));

            // The whole sub-project comes down into another folder, sub-folders kept.
            string copy = Path.Combine(_fx.Folder, "copy-" + Guid.NewGuid().ToString("N"));
            string response;
            PmFileOperateResultArgs downloaded = WaitResult(handle => cloud.DownloadSubProject(_fx.Encrypt(new DownloadSubProjectOperateModel
            {
                ProjectId = _fx.ProjectId, SubProjectId = subProject.Info.SubProjectId.Value, DownloadPath = copy
            }), null, handle), out response);
            Assert.Equal(ResultType.Success, downloaded.ResultType);
            Assert.Equal("v2", File.ReadAllText(Path.Combine(copy, "sub", "note.txt")));
            Assert.Equal(File.ReadAllBytes(model), File.ReadAllBytes(Path.Combine(copy, "SubProjectModelData.pbim")));
            cloud.LogOut(null);
        }

        [Fact]
        public void FilesDeletedSinceTheLastSyncEndTheNextSyncOnce()
        {
            CloudAccess cloud = LoggedIn();
            string dir = Path.Combine(_fx.Folder, "markdel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string model = Path.Combine(dir, "标记删除.pbim");
            File.WriteAllBytes(model, new byte[] { 1, 2, 3 });
            List<ResultType> results = new List<ResultType>();
            Func<PmFileOperateResultArgs> sync = () =>
            {
                string response;
                return WaitResult(handle => cloud.SyncSubProject(_fx.Encrypt(new SyncSubProjectOperateModel
                {
                    ProjectId = _fx.ProjectId, SubProjectFileName = model, IsSyncLock = true, IsSyncUpload = true, IsSyncDownload = true, RevisionRemark = "同步"
                }), null, (s, e) => { lock (results) results.Add(e.ResultType); handle(s, e); }), out response);
            };
            // One new file goes up per sync, so no two uploads of a sync end at the same moment.
            foreach (string name in new[] { null, "a.txt", "b.txt" })
            {
                if (name != null) File.WriteAllText(Path.Combine(dir, name), name);
                Assert.Equal(ResultType.Success, sync().ResultType);
            }

            // Both files are only marked deleted: nothing is transferred, and the sync ends with one result.
            File.Delete(Path.Combine(dir, "a.txt"));
            File.Delete(Path.Combine(dir, "b.txt"));
            lock (results) results.Clear();
            Assert.Equal(ResultType.Success, sync().ResultType);
            Thread.Sleep(1000);
            lock (results)
                Assert.Equal(ResultType.Success, Assert.Single(results));
            cloud.LogOut(null);
        }

        [Fact]
        public void EntriesThatDoNotStateTheirSizeAreUnzipped()
        {
            // A zip written to a stream that can't seek gives each entry's size only after its data.
            byte[] content = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7 % 253)).ToArray();
            Func<string, string> zip = entryName =>
            {
                string zipFile = Path.Combine(_fx.Folder, "streamed-" + Guid.NewGuid().ToString("N"));
                using (FileStream file = File.Create(zipFile))
                using (ZipOutputStream output = new ZipOutputStream(new ForwardOnlyStream(file)))
                {
                    output.PutNextEntry(new ZipEntry(entryName));
                    output.Write(content, 0, content.Length);
                }
                return zipFile;
            };

            string dir = Path.Combine(_fx.Folder, "unzipped-" + Guid.NewGuid().ToString("N"));
            Assert.Equal(dir, DirectoryZipHelper.UnZipDirectory(dir, zip("sub/model.pbim"), null, null));
            Assert.Equal(content, File.ReadAllBytes(Path.Combine(dir, "sub", "model.pbim")));

            // A downloaded zipped file is unzipped beside itself.
            string downloaded = zip("model.pbim");
            Assert.Equal(content, File.ReadAllBytes(DeflateFileManager.UnZipFile(downloaded, downloaded, null)));
        }

        /// <summary>
        /// A stream that is only written forward, as a download or a pipe is.
        /// </summary>
        private class ForwardOnlyStream : Stream
        {
            private readonly Stream _inner;
            public ForwardOnlyStream(Stream inner) { _inner = inner; }
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() => _inner.Flush();
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => _inner.Write(buffer, offset, count);
        }

        [Fact]
        public void UploadModelFileGoesToTheVirtualSubProjectAndAnUnknownProjectIsRefused()
        {
            CloudAccess cloud = LoggedIn();
            string local = Path.Combine(_fx.Folder, "model-" + Guid.NewGuid().ToString("N") + ".rvt");
            File.WriteAllBytes(local, new byte[] { 1, 2, 3 });
            string response;
            PmFileOperateResultArgs uploaded = WaitResult(handle => cloud.UploadModelFile(_fx.Encrypt(new UploadFileOperateModel { ProjectId = _fx.ProjectId, FileToUpload = local }), null, handle), out response);
            Assert.Equal(ResultType.Success, uploaded.ResultType);

            // A project the server doesn't know has no virtual sub-project node to upload into.
            UploadFileResultModel refused = _fx.Call<UploadFileResultModel>(p => cloud.UploadModelFile(p, null, (FileOperateResultHandle)null), new UploadFileOperateModel { ProjectId = Guid.NewGuid(), FileToUpload = local });
            Assert.Equal((int)ErrorInfoCode.GetDataFailed, refused.OperateResult);
            cloud.LogOut(null);
        }

        [Fact]
        public void ModelPinIsAddedAndReadBack()
        {
            CloudAccess cloud = LoggedIn();
            GetModelPinnResultModel added = _fx.Call<GetModelPinnResultModel>(cloud.AddModelPinEntity, new SetModelPinOperateModel
            {
                ProjectId = _fx.ProjectId.ToString(), NodeId = Guid.NewGuid().ToString(), FloorName = "3F", ComponentId = "4711", IsDependentComponent = true, PositionJson = "{\"x\":1}"
            });
            Assert.True(added.MPID > 0);
            GetModelPinnResultModel read = _fx.Call<GetModelPinnResultModel>(cloud.GetModelPin, new SetModelPinOperateModel { MPID = added.MPID });
            Assert.Equal("3F", read.FloorName);
            Assert.Equal(4711, read.ComponentId);
            Assert.Equal(1, read.IsDependentComponent);
            Assert.Equal("{\"x\":1}", read.PositionJson);

            GetModelPinInfonResultModel info = _fx.Call<GetModelPinInfonResultModel>(cloud.AddModelPinInfoEntity, new SetModelPinInfoOperateModel { MPID = added.MPID.Value, Description = "管线碰撞", Type = 2 });
            Assert.True(info.MIID > 0);
            Assert.Equal("管线碰撞", _fx.Call<GetModelPinInfonResultModel>(cloud.GetModelPinInfo, new SetModelPinInfoOperateModel { MPID = added.MPID.Value }).Description);
            cloud.LogOut(null);
        }

        [Fact]
        public void QRCodeUrlIsMadeForTheModel()
        {
            CloudAccess cloud = LoggedIn();
            MakeQRCodeUrlResultModel made = _fx.Call<MakeQRCodeUrlResultModel>(cloud.MakeQRCodeUrl, new MakeQRCodeUrlOperateModel
            {
                ProjectId = _fx.ProjectId, ModelId = "wall-0815", Password = "1234", QRCodeType = 1, UserId = _fx.UserId.ToString()
            });
            Assert.Equal((int)ErrorInfoCode.Success, made.OperateResult);
            mModelQRCode stored = _fx.Server.Data.QRCodes.Single(q => q.ModelId == "wall-0815");
            Assert.Equal(_fx.Server.BaseUrl + "qrcode/" + stored.QRCodeID, made.QRCodeUrl);
            Assert.Equal(FilePubfun.StringToMd5("1234"), stored.PassWord);
            Assert.Equal(CloudFixture.SoftId, stored.AppId);
            cloud.LogOut(null);
        }

        [Fact]
        public void RemoteCallsLeaveNoConnectionOpen()
        {
            CloudAccess cloud = LoggedIn();
            // Client sockets to the stand-in server that are still connected (state 01 of /proc/net/tcp).
            string port = ":" + new Uri(_fx.Server.BaseUrl).Port.ToString("X4");
            Func<int> open = () => File.ReadAllLines("/proc/self/net/tcp").Skip(1).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Count(c => c[2].EndsWith(port) && c[3] == "01");
            int before = open();
            for (int i = 0; i < 3; i++)
                Assert.NotEmpty(ProjectBll.Instance.GetProjectList(CloudFixture.SoftId));
            Assert.InRange(open(), 0, before);
            cloud.LogOut(null);
        }
    }
}
