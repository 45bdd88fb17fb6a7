using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Minio;
using VeldeVo.CloudClient.Model;
using VeldeVo.TorroRel;
using Xunit;

namespace VeldeVo.Common.CloudLink.Tests
{
    /// <summary>
    /// What the cloud windows keep on the machine (saved logins) and remove from the object store.
    /// </summary>
    public class CloudStoreTests
    {
        [Fact]
        public void SavedLoginsLoadAgain()
        {
            string name = "store-" + Guid.NewGuid().ToString("N");
            CloudClientSession saved = new CloudClientSession { LoginInfo = new LoginInfo { UserName = name, Pwd = "pw-123", IsRemenberPwd = true } };
            saved.CurrentLoginUser.UserGuid = Guid.NewGuid().ToString();
            saved.SaveLoginInfo();
            try
            {
                CloudClientSession loaded = new CloudClientSession();
                loaded.LoadLoginInfo();
                Assert.Contains(loaded.Users, u => u.UID == name && u.IsRemenberPWD);
            }
            finally
            {
                LiteDbContext.Delete<LoginView>(x => x.UID == name);
            }
        }

        /// <summary>
        /// The Minio transfer as the file server manager creates it for an object store, on the stand-in client's folder.
        /// </summary>
        private static PmFileOperateBase NewMinio(string folder, string bucket)
        {
            PmFileOperateBase op = (PmFileOperateBase)Activator.CreateInstance(typeof(PmFileOperateBase).Assembly.GetType("VeldeVo.TorroRel.MinioFileOperate"), 1);
            op.GetType().GetProperty("Client").SetValue(op, new MinioClient(folder, "key", "secret"));
            op.TaskArgs = new FileOperateTaskArgs { FileBucket = bucket, FileKey = "a.rvt", CancelToken = new CancellationTokenSource() };
            return op;
        }

        private static string PutObject(string folder, string bucket, string key)
        {
            string file = Path.Combine(folder, bucket, key);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "model");
            return file;
        }

        [Fact]
        public void MinioDeletesTheObjectOfItsTask()
        {
            string folder = Path.Combine(Path.GetTempPath(), "minio-" + Guid.NewGuid().ToString("N"));
            string file = PutObject(folder, "projects", "a.rvt");
            Assert.Equal((int)FileOperateResultEnum.Success, NewMinio(folder, "projects").DeleteFileFromServer());
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void MinioDeletesEachListedObjectFromItsOwnBucket()
        {
            string folder = Path.Combine(Path.GetTempPath(), "minio-" + Guid.NewGuid().ToString("N"));
            string other = PutObject(folder, "models", "b.pbim");
            string kept = PutObject(folder, "projects", "b.pbim");
            var list = new List<Tuple<List<Guid>, string, List<string>>> { Tuple.Create(new List<Guid> { Guid.NewGuid() }, "models", new List<string> { "b.pbim" }) };
            Assert.Equal((int)FileOperateResultEnum.Success, NewMinio(folder, "projects").DeleteFilesFromServer(list));
            Assert.False(File.Exists(other));
            Assert.True(File.Exists(kept));
        }
    }
}
