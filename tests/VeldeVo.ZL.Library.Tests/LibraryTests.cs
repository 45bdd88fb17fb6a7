using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using VeldeVo.ZL.Library.Helper;
using VeldeVo.ZL.Library.Http;
using VeldeVo.ZL.Library.Inequation;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Library.XML;
using Xunit;

namespace VeldeVo.ZL.Library.Tests
{
    public class BackupList
    {
        public List<string> Items { get; set; }
    }

    public class LibraryTests
    {
        private static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zllib-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void IniWritesThenReadsBackKeysAndValues()
        {
            string file = Path.Combine(NewDir(), "user.ini");
            File.WriteAllText(file, "[section]\r\nNumber=数字\r\n", Encoding.UTF8);
            using (var ini = new IniFile(file))
            {
                ini.WriteString("IniLoginConfig", "LastUserName", "张三");
                ini.WriteString("IniLoginConfig", "Url", "a=b");
                ini.WriteString("section", "ZiMu", "字母");
                ini.WriteString("IniLoginConfig", "LastUserName", "李四");
            }
            using (var ini = new IniFile(file))
            {
                Assert.Equal("李四", ini.ReadString("IniLoginConfig", "LastUserName", ""));
                Assert.Equal("a=b", ini.ReadString("iniloginconfig", "url", ""));
                Assert.Equal("none", ini.ReadString("IniLoginConfig", "Missing", "none"));
                Assert.Equal(new List<string> { "Number", "ZiMu" }, ini.ReadSection("section"));
                Assert.Empty(ini.ReadSection("NoSuchSection"));
            }
        }

        [Fact]
        public void ZipOfAFolderUnzipsToTheSameFiles()
        {
            string src = NewDir();
            Directory.CreateDirectory(Path.Combine(src, "Datas"));
            File.WriteAllText(Path.Combine(src, "工程.db"), "db content");
            File.WriteAllBytes(Path.Combine(src, "Datas", "a.zip"), new byte[] { 1, 2, 3, 0, 255 });
            string zip = Path.Combine(NewDir(), "backup.zpj");
            var helper = new SharpCompressHelper();
            var progress = new List<ZipProcessEventArgs>();
            helper.ProcessEvent += (s, e) => progress.Add(e);

            Assert.Equal(2, helper.CompressDirectory(src, zip));
            Assert.Equal(new[] { 1, 2 }, progress.Select(p => p.Process));
            Assert.Equal(100, progress.Last().DonePercent);
            Assert.StartsWith(src, progress.Last().CurrentPath);

            string dest = NewDir();
            Assert.Equal(2, helper.DeCompressFileWithDir(zip, dest));
            Assert.Equal("db content", File.ReadAllText(Path.Combine(dest, "工程.db")));
            Assert.Equal(new byte[] { 1, 2, 3, 0, 255 }, File.ReadAllBytes(Path.Combine(dest, "Datas", "a.zip")));

            // The cell pack path: the archive is written to a stream and read back entry by entry.
            var entries = new Dictionary<string, string>();
            using (var stream = new MemoryStream())
            {
                IZipCompress compress = helper;
                compress.CompressDirectory(src, stream);
                stream.Position = 0;
                compress.DeCompressFile(stream, (s, key) => entries[key] = new StreamReader(s).ReadToEnd());
            }
            Assert.Equal("db content", entries["工程.db"]);
            Assert.Equal(2, entries.Count);
        }

        [Fact]
        public void CopierRunsPostedTasksOnlyOnCommitAndRollBackUndoesImmediateCopies()
        {
            string dir = NewDir();
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
            File.WriteAllText(a, "new");
            File.WriteAllText(b, "old");
            string keep = Path.Combine(dir, "sub", "keep.txt"), replaced = Path.Combine(dir, "replaced.txt");
            File.WriteAllText(replaced, "old");

            var copier = new FileCopier();
            copier.BeginTask();
            copier.PostOne(a, keep, FileCopyOperation.Copy);
            copier.PostOne(a, b, FileCopyOperation.Copy);
            copier.PostOne(a, replaced, FileCopyOperation.Replace);
            Assert.False(File.Exists(keep));
            copier.Commit();
            Assert.Equal("new", File.ReadAllText(keep));
            Assert.Equal("old", File.ReadAllText(b));
            Assert.Equal("new", File.ReadAllText(replaced));

            string copied = Path.Combine(dir, "copy", "template.db");
            copier.BeginTask();
            Assert.Equal(copied, copier.CopyFile(a, copied));
            copier.PostOne(a, Path.Combine(dir, "never.txt"), FileCopyOperation.CreateTask);
            copier.RollBack();
            copier.Commit();
            Assert.False(File.Exists(copied));
            Assert.False(File.Exists(Path.Combine(dir, "never.txt")));
        }

        [Fact]
        public void GZipStringRoundTripsAndMd5MatchesTheKnownDigest()
        {
            string text = "userId=7&data=检测数据{\"a\":1}";
            byte[] packed = Convert.FromBase64String(FileHelper.GZipCompressString(text));
            using (var gzip = new GZipStream(new MemoryStream(packed), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip, Encoding.UTF8))
            {
                Assert.Equal(text, reader.ReadToEnd());
            }
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", FileHelper.StrToMD5("abc"));
            Assert.Equal(FileHelper.GetMD5ToGuid("1,2,3"), FileHelper.GetMD5ToGuid("1,2,3"));
            Assert.NotEqual(FileHelper.GetMD5ToGuid("1,2,3"), FileHelper.GetMD5ToGuid("1,2,4"));
        }

        [Fact]
        public void InequationRandomValuesSatisfyTheExpressionAndItsOperators()
        {
            var vars = new Dictionary<string, double> { { "L", 5000 } };
            var inequation = new InequationRandomize();
            string express = "-2<=x<[L]/1000";

            Assert.Equal(new List<string> { "-2", "5" }, inequation.GetJudgeSectionByExpression(express, vars));
            Assert.Equal(new[] { OperatorPrecedence.GREATERTHAN, OperatorPrecedence.LESS }, inequation.GetOperatorPrecedences(express, vars, 0).ToArray());
            foreach (var value in inequation.GetDoubleRandom(express, 300, vars, 1.2).Select(double.Parse))
            {
                Assert.True(value >= -2 && value < 5, value.ToString());
                Assert.Equal(System.Math.Round(value), value);
            }

            // Only an upper bound "5>=x" (x<=5): the lower side is open and an equal value stays in range.
            Assert.Equal(new List<string> { "#", "5" }, inequation.GetJudgeSectionByExpression("5>=x", null));
            Assert.Equal(new[] { OperatorPrecedence.LESSTHAN }, inequation.GetOperatorPrecedences("5>=x", null, 0).ToArray());
            Assert.Equal(5, inequation.GetSectionByExpression("5>=x", null, 1.2, 0));

            // No whole number lies strictly between 1 and 2, so one more decimal place is used.
            Assert.All(inequation.GetDoubleRandom("1<x<2", 50, null, 0).Select(double.Parse), v => Assert.True(v > 1 && v < 2));
            Assert.Equal(1, inequation.GetExpressDoublePoint("x<=0.5", null));

            // Out-of-range values are drawn between the pass limit and the widened limit.
            var outRange = inequation.GetRangRandom(6, 5, 20, 1, express, vars).Select(double.Parse).ToList();
            Assert.Equal(20, outRange.Count);
            Assert.All(outRange, v => Assert.True(v >= 5 && v <= 6));
            Assert.Empty(inequation.GetRangRandom(0.75, 0.5, 3, 0, "x<0.5", null));
        }

        [Fact]
        public void XmlHandleSavesAndParsesAndReportsBrokenFiles()
        {
            string file = Path.Combine(NewDir(), "Backup", "ProjectBackup.xml");
            var handle = new XmlHandle(file);
            Assert.Null(handle.Parse<BackupList>(file, false));

            handle.Save(file, new BackupList { Items = new List<string> { "工程1", "工程2" } });
            Assert.Equal(new List<string> { "工程1", "工程2" }, handle.Parse<BackupList>(file, false).Items);

            File.WriteAllText(file, "<BackupList><Items>");
            Assert.Null(handle.Parse<BackupList>(file, false));
            Assert.Throws<InvalidOperationException>(() => handle.Parse<BackupList>(file, true));
        }

        [Fact]
        public void SequenceExpressionsAndPackVersionsAreWorkedOut()
        {
            Assert.Equal("A-003-{子}", CommonHelper.AnalysisSequenceString("{", 0, "A-{001+2}-{子}", "}"));
            string once = CommonHelper.AnalysisSequenceString("{", 0, "{1+{2*3}}", "}");
            Assert.Equal("{1+6}", once);
            Assert.Equal("7", CommonHelper.AnalysisSequenceString("{", 0, once, "}"));

            Assert.Equal("1.2.3", CommonHelper.ParsePackVersion(10203));
            Assert.Equal(10203, CommonHelper.ParsePackVersion("1.2.3"));
            Assert.Equal(new List<string> { "a", "b" }, CommonHelper.SplitString("a;;b", ";"));
            Assert.True("[\"A1\"]".IsJson());
            Assert.False("12.5".IsJson());
        }

        [Fact]
        public void HttpHelperPostsFormBodyAndThrowsHttpRequestExceptionOnServerError()
        {
            int port = new Random().Next(20000, 40000);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string seenBody = null, seenType = null;
            var server = Task.Run(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    var ctx = listener.GetContext();
                    seenType = ctx.Request.ContentType;
                    seenBody = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    ctx.Response.StatusCode = ctx.Request.Url.AbsolutePath == "/fail" ? 500 : 200;
                    byte[] reply = Encoding.UTF8.GetBytes("{\"R\":\"ok\"}");
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                }
            });
            try
            {
                var helper = new HttpsClientHelper("http://127.0.0.1:" + port + "/");
                Assert.Equal("{\"R\":\"ok\"}", helper.PostAsync("api", "data=abc&userId=7"));
                Assert.Equal("data=abc&userId=7", seenBody);
                Assert.StartsWith("application/x-www-form-urlencoded", seenType);
                Assert.Throws<HttpRequestException>(() => helper.GetAsync("http://127.0.0.1:" + port + "/fail"));
                Assert.True(server.Wait(5000));
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
