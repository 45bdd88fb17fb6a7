using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using VeldeVo.TORMEZO.Data;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Model;
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using Xunit;

namespace VeldeVo.HoopsShow.Tests
{
    // The old viewer (057): its model services and the messages it sends to the renderer.
    public class OldHoopsShowTests
    {
        static readonly Encoding Gb2312 = Encoding.GetEncoding("gb2312");

        static string NewDb(string sql)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            using (var conn = new SQLiteConnection("Data source=" + path))
            using (var cmd = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            return path;
        }

        static void WriteString(BinaryWriter w, string text)
        {
            byte[] bytes = Gb2312.GetBytes(text);
            w.Write(bytes.Length);
            w.Write(bytes);
        }

        static string ReadString(BinaryReader r)
        {
            return Gb2312.GetString(r.ReadBytes(r.ReadInt32()));
        }

        [Fact]
        public void OldViewerSkipsTheComponentsOfAFloorWithoutLabelInTheRenderersResult()
        {
            string modelPath = NewDb("create table SimFloorEnt_5(ID int, ObjID int, Tag int, EntInfo blob);");
            string slavePath = NewDb("create table t(a int); drop table t;");

            // One record: floor 5 first without a label (one component), then with object 77's label.
            var payload = new MemoryStream();
            using (var w = new BinaryWriter(payload))
            {
                w.Write((short)0);
                w.Write(0);
                WriteString(w, "0,0,0");
                w.Write(2);
                foreach (string label in new[] { "", "5_77_0_3_1" })
                {
                    w.Write(5);
                    w.Write(1);
                    w.Write(101);
                    WriteString(w, label);
                    w.Write(12);
                    w.Write(4);
                    w.Write(3);
                    w.Write(new byte[] { 1, 2, 3 });
                }
            }
            byte[] record = payload.ToArray();
            using (var w = new BinaryWriter(File.Create(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "beforecalbasement.dat"))))
            {
                w.Write(record.Length);
                w.Write(record);
            }

            DbHelper slave = new WorkSegmentService(new DbHelper("System.Data.SQLite", "Data source=" + modelPath), null)
                .SavePreProcResult(slavePath, modelPath, new[] { new ItemObject { ItemID = 5 } }, true, (len, total) => { });

            var rows = slave.ExecuteDataSet(System.Data.CommandType.Text, "select ObjID, Tag, WorkSegmentID, Rev, ComType from SimFloorEnt_5").Tables[0].Rows;
            Assert.Equal(1, rows.Count);
            Assert.Equal(new object[] { 77, 12, 4, 3, 101 }, rows[0].ItemArray.Select(Convert.ToInt32).Cast<object>().ToArray());
        }

        [Fact]
        public void OldViewerExportsATextureOverALongerOlderFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "oldhoops-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "tex"));
            string modelPath = Path.Combine(dir, "model.db");
            string texture = Path.Combine(dir, "tex", "a.png");
            File.WriteAllBytes(texture, new byte[] { 9, 9, 9, 9, 9, 9 });
            using (var conn = new SQLiteConnection("Data source=" + modelPath))
            using (var cmd = new SQLiteCommand("create table Textrue(ID int, FileName text, FilePath text, FileData blob); insert into Textrue values(1, 'a.png', @path, @data);", conn))
            {
                cmd.Parameters.AddWithValue("@path", Path.DirectorySeparatorChar + "tex" + Path.DirectorySeparatorChar + "a.png");
                cmd.Parameters.AddWithValue("@data", new byte[] { 1, 2, 3 });
                conn.Open();
                cmd.ExecuteNonQuery();
            }

            new WorkSegmentService(null, null).ExportTextrueInfo(modelPath);

            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(texture));
        }

        [Fact]
        public void OldViewerKeepsTheFloorMaskOfAModelWithSevenDigitIdsInsideAnInt()
        {
            string path = NewDb("create table BasementEnt_X(id int); insert into BasementEnt_X values(1234567);");

            int mask = new ComponentService().GetBasementEntIDScope(path);

            // 10^10 is past int: the mask stays positive, the largest power of ten an int holds.
            Assert.Equal(1000000000, mask);
        }

        [Fact]
        public void OldViewerWorkSegmentMessageCountsOnlyTheSegmentsItWrites()
        {
            var segments = new List<ModelBasementEntX>
            {
                new ModelBasementEntX { FloorID = 5, ComName = "一段", EntInfo = "0,0;1,1", ID = 3, Height = 3000, CHeight = 100, BasePoint = "0,0,0" },
                new ModelBasementEntX { FloorID = 5, ComName = "二段", EntInfo = "", ID = 4, Height = 3000, CHeight = 100, BasePoint = "0,0,0" },
            };

            var r = new BinaryReader(new MemoryStream(MessageHelper.GetInstance().GetWorkSegmentMessage(segments)));

            Assert.Equal((short)17, r.ReadInt16());
            Assert.Equal(2, r.ReadInt32());
            Assert.Equal(1, r.ReadInt32());
            Assert.Equal(5, r.ReadInt32());
            Assert.Equal("一段", ReadString(r));
            Assert.Equal("0,0;1,1", ReadString(r));
            Assert.Equal("3", ReadString(r));
            Assert.Equal(3000.0, r.ReadDouble());
            Assert.Equal(100.0, r.ReadDouble());
            Assert.Equal("0,0,0", ReadString(r));
            Assert.Equal(r.BaseStream.Length, r.BaseStream.Position);
        }
    }
}
