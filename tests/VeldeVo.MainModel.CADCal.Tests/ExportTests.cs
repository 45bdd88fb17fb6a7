using System.IO;
using System.Linq;
using VeldeVo.ImportExport.OutputInterface;
using Xunit;

namespace VeldeVo.MainModel.CADCal.Tests
{
    public class ExportTests
    {
        [Fact]
        public void ExportKeepsAndWritesEntitiesMaterialsAndVersions()
        {
            string path = Path.Combine(Path.GetTempPath(), "cadcal-export-test.pbim");
            var opr = new CPBimExportOpr();
            Assert.True(opr.InitOutPut(path, "guid-1", 1));

            int material = 0;
            opr.FindMaterial("Wall", ref material);
            Assert.Equal(-1, material);
            opr.InsertMaterial("Wall", 127, 127, 127, 0, 0, 0, 0, "", 0, ref material);
            int found = -1;
            opr.FindMaterial("Wall", ref found);
            Assert.Equal(material, found);

            var buffer = new CShowEntBuffer("wall-1");
            Assert.True(buffer.IsEmpty());
            var shell = new CShellStruct();
            shell.SetPoints(new float[] { 0, 0, 0, 1, 0, 0, 0, 1, 0 });
            shell.SetFaces(new[] { 3, 0, 1, 2 });
            buffer.AddEntStruct(shell);
            buffer.SetMaterialOverride(material);
            buffer.SetScale(304.8f);
            var ent = new CEntityStruct { _floorID = 2, _comtype = 101, _comid = 5, _name = "Wall 1", _handle = "h1", _paramBuffer = new byte[] { 1, 2 }, _paramBufferLength = 2, _show3dBuffer = buffer };
            int rtn = -1;
            opr.InsertEntity(ent, ref rtn);
            buffer.Dispose();
            opr.InsertProfessionVer("exportsoft", "revit");

            Assert.Equal(0, rtn);
            Assert.Same(ent, opr.Entities.Single());
            Assert.Equal("revit", opr.ProfessionVers["exportsoft"]);
            string[] lines = File.ReadAllLines(path);
            Assert.Equal("PBIM\t1\tguid-1\t1", lines[0]);
            Assert.Contains("ENTITY\t0\t2\t101\t5\tWall 1\th1\tAQI=\twall-1", lines);
            Assert.Contains("SHOW\t0\tCShellStruct\t0\t304.8\t0,0,0,1,0,0,0,1,0\t3,0,1,2", lines);
            Assert.Contains("VERSION\texportsoft\trevit", lines);
        }
    }
}
