using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using VeldeVo.Common;
using VeldeVo.Common.Extension.SystemExt;
using VeldeVo.Common.Extension.TextExt;
using VeldeVo.Common.Helper;
using Xunit;

namespace VeldeVo.Common.Tests
{
    [Serializable]
    public class Sample
    {
        public string Name { get; set; }
        public int Count { get; set; }
        public DateTime When { get; set; }
        public List<string> Tags { get; set; }
    }

    public class CommonTests
    {
        [Fact]
        public void FileMd5IsTheSameByEveryRoute()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "md5-test.bin");
            File.WriteAllText(file, "abc");
            int result;
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", FilePubfun.GetMd5HashFromFile(file, out result));
            Assert.Equal(CommonOperateResult.Succeed, result);

            // Larger than one 50 KB block of the chunked reader.
            byte[] data = Enumerable.Range(0, 120000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(file, data);
            string expected = BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "").ToLower();
            long length; string md5;
            Assert.Equal(CommonOperateResult.Succeed, FilePubfun.GetFileMd5AndFileLength(file, out length, out md5));
            Assert.Equal(expected, md5);
            Assert.Equal(data.Length, length);
            Assert.Equal(expected, FilePubfun.GetFileMd5(file, new CancellationTokenSource()));
            Assert.Equal(FilePubfun.InvalidFileMd5, FilePubfun.GetMd5HashFromFile(file + ".none", out result));
        }

        [Fact]
        public void SerializerRoundTrip()
        {
            var s = new Sample { Name = "wall", Count = 3, When = new DateTime(2021, 2, 3), Tags = new List<string> { "a", "b" } };
            var back = Serializer.DeserializeObject<Sample>(Serializer.SerializeObject(s));
            Assert.Equal("wall", back.Name);
            Assert.Equal(s.When, back.When);
            Assert.Equal(new[] { "a", "b" }, back.Tags);
        }

        [Fact]
        public void RsaEncryptDecryptWithOwnKeyPair()
        {
            // Longer than one 117-byte block, so the block loop runs.
            string text = string.Concat(Enumerable.Repeat("用户名 user=li;", 20));

            RSAHelper.RSAKey key = RSAHelper.GetRASKey();
            string enc = RSAHelper.EncryptString(text, key.PublicKey);
            Assert.NotEqual(text, enc);
            Assert.Equal(text, RSAHelper.DecryptString(enc, key.PrivateKey));

            // RSAHelperNew takes base64 DER keys: SubjectPublicKeyInfo and PKCS#1 private key.
            RSAParameters p = new RSACryptoServiceProvider(1024).ExportParameters(true);
            byte[] oid = { 0x30, 0x0D, 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01, 0x05, 0x00 };
            string pub = Convert.ToBase64String(Der(0x30, oid, Der(0x03, new byte[] { 0 }, Der(0x30, Int(p.Modulus), Int(p.Exponent)))));
            string priv = Convert.ToBase64String(Der(0x30, Int(new byte[] { 0 }), Int(p.Modulus), Int(p.Exponent), Int(p.D),
                Int(p.P), Int(p.Q), Int(p.DP), Int(p.DQ), Int(p.InverseQ)));
            enc = RSAHelperNew.EncryptString(text, pub);
            Assert.NotEqual(string.Empty, enc);
            Assert.Equal(text, RSAHelperNew.DecryptString(enc, priv));
        }

        private static byte[] Der(byte tag, params byte[][] parts)
        {
            byte[] body = parts.SelectMany(b => b).ToArray();
            byte[] len = body.Length < 0x80 ? new[] { (byte)body.Length }
                : body.Length < 0x100 ? new byte[] { 0x81, (byte)body.Length } : new byte[] { 0x82, (byte)(body.Length >> 8), (byte)body.Length };
            return new[] { tag }.Concat(len).Concat(body).ToArray();
        }

        private static byte[] Int(byte[] v)
        {
            return Der(0x02, v[0] >= 0x80 ? new byte[] { 0 }.Concat(v).ToArray() : v);
        }

        [Fact]
        public void JsonHelperRoundTrip()
        {
            var s = new Sample { Name = "墙 \"A\"", Count = -4, When = new DateTime(2019, 12, 31, 23, 59, 58), Tags = new List<string> { "x" } };
            Assert.Contains("\"When\":\"2019-12-31 23:59:58\"", s.ToJson());

            // Read back without the date: Mono's JavaScriptSerializer refuses the "\/Date(n-0700)\/"
            // form FromJson writes for it (the .NET Framework one accepts it).
            Sample back = JsonHelper.FromJson<Sample>(Regex.Replace(s.ToJson(), "\"When\":\"[^\"]*\",", ""));
            Assert.Equal(s.Name, back.Name);
            Assert.Equal(-4, back.Count);
            Assert.Equal(new[] { "x" }, back.Tags);
            Assert.Null(JsonHelper.FromJson<Sample>("{not json"));
        }

        public class Node
        {
            public string ClassID { get; set; }
            public string ParentID { get; set; }
            public string ClassName { get; set; }
            public string ItemPath { get; set; }
        }

        [Fact]
        public void TreesAreBuiltWhenTopLevelItemsHaveANullParent()
        {
            // A is a leaf, B has one child; both top-level items have no parent.
            var nodes = new List<object>
            {
                new Node { ClassID = "1", ParentID = null, ClassName = "A", ItemPath = "/1" },
                new Node { ClassID = "2", ParentID = null, ClassName = "B", ItemPath = "/2" },
                new Node { ClassID = "3", ParentID = "2", ClassName = "B1", ItemPath = "/2/3" },
            };
            var list = new System.Web.UI.WebControls.DropDownList();
            new DropDownTreeClass(nodes).DropDownTree.BindToDropDownList(list);
            Assert.Equal(new[] { "1", "2", "3" }, list.Items.Cast<System.Web.UI.WebControls.ListItem>().Select(i => i.Value));

            var tree = new mJsonResult().Load(nodes.Cast<Node>().ToList(), "2", "ClassID", "ParentID", "ItemPath", "ClassName");
            Assert.Equal("B", tree[0].text);
            Assert.Equal("B1", tree[0].children.Single().text);
        }

        [Fact]
        public void JsonHelperReadsATableWhoseFirstRowHasANull()
        {
            DataTable table = ((DataTable)null).FromJson("[{\"Name\":null,\"Count\":1},{\"Name\":\"wall\",\"Count\":2}]");
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(DBNull.Value, table.Rows[0]["Name"]);
            Assert.Equal("wall", table.Rows[1]["Name"]);
        }

        [Fact]
        public void PagerQueryReadsTheAskedPageAndTheTotal()
        {
            using (var conn = new SQLiteConnection("Data Source=:memory:"))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.CommandText = "create table Item(Id integer, Name text, Kind integer);" +
                    "insert into Item values (1,'a',1),(2,'b',1),(3,'c',2),(4,'d',1),(5,'e',1),(6,'f',1);";
                cmd.ExecuteNonQuery();

                var q = new PagerQuery { PK = "Id", FromClause = "Item", PageIndex = 2, PageSize = 2 };
                q.WhereClause.Append(" and Kind = 1");
                cmd.CommandText = q.GenerateSqlIncludeTotalRecords();
                var names = new List<string>();
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read()) names.Add(r["Name"].ToString());
                    Assert.True(r.NextResult());
                    Assert.True(r.Read());
                    Assert.Equal(5L, Convert.ToInt64(r[0]));
                }
                Assert.Equal(new[] { "d", "e" }, names);

                cmd.CommandText = q.GenerateCountSql();
                Assert.Equal(5L, Convert.ToInt64(cmd.ExecuteScalar()));
            }
        }

        [Fact]
        public void RequestHelperReturnsTheBodyAsSent()
        {
            // Base64 and JSON text hold plus signs and percent sequences.
            const string sent = "{\"data\":\"a+b/c==\",\"rate\":\"5%25\"}";
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                var served = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(sent);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });

                Assert.Equal(sent, RequestHelper.Get(url));
                served.Wait();
            }
        }

        [Fact]
        public void LunarMonthsAfterTheLeapMonthKeepTheirNames()
        {
            // Lunar 2023 has a leap second month (2023-03-22 to 2023-04-19).
            Assert.Equal("二月", new DateTime(2023, 3, 25).GetMonthCn());
            Assert.Equal("三月", new DateTime(2023, 4, 20).GetMonthCn());
            Assert.Equal("腊月", new DateTime(2024, 1, 15).GetMonthCn());
        }

        [Fact]
        public void LeftRemoveOnAShortTextRemovesFromAllOfIt()
        {
            Assert.Equal("ab", new StringBuilder("a-b-").LeftRemove("-", 10).ToString());
        }
    }
}
