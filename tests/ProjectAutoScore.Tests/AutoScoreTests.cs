using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using RevitHost;
using Xunit;

namespace ProjectAutoScore.Tests
{
    public class AutoScoreTests
    {
        [Fact]
        public void TheSavedAnswerScoresTheSameModelFullAndAChangedModelByTheRules()
        {
            string dir = NewExam(out string exam);
            SaveAnswer(Model(dir, "teacher.rvt", false), dir);

            string none = "";
            Assert.Equal(Result.Succeeded, new AutoScoreCmpCommand().DoCommand(Model(dir, "same.rvt", false), ref none));
            Assert.Equal(100, double.Parse(Value(exam, "newScore")), 6);

            // East wall 2 ft inwards: the floor keeps its type and material (8% + 2%), its area and volume
            // are 560/600 of the answer's (20% and 70% of that): 0.94 of its 10% share of the 92 element points.
            Assert.Equal(Result.Succeeded, new AutoScoreCmpCommand().DoCommand(Model(dir, "changed.rvt", true), ref none));
            Assert.True(double.Parse(Value(exam, "newScore")) < 100);
            JToken floor = JObject.Parse(Value(exam, "errInfo"))["resultInfo"].Single(p => (string)p["name"] == "楼板");
            Assert.Equal(0.94 * 0.1 * 92, (double)floor["score"], 6);
        }

        [Fact]
        public void AFamilyAnswerScoresAFamilyByMaterialVolumeAndArea()
        {
            string dir = NewExam(out string exam);
            SaveAnswer(Family(dir, "teacher.rfa", 1), dir);

            // Twice as high: volume 4/8 of its 45%, area 16/24 of its 45%, the material's 10% kept.
            string none = "";
            Assert.Equal(Result.Succeeded, new AutoScoreCmpCommand().DoCommand(Family(dir, "student.rfa", 2), ref none));
            Assert.Equal(10 + 45 * 0.5 + 45 * 2.0 / 3, double.Parse(Value(exam, "newScore")), 6);
        }

        [Fact]
        public void AnAnswerReportNeedsOneMatchingReportOfTheStudent()
        {
            string dir = NewExam(out string exam);
            SaveAnswer(Model(dir, "teacher.rvt", false, "名称;面积"), dir);

            // An extra report with other columns besides the matching one costs nothing; no reports cost the reports' 2 points.
            string none = "";
            Assert.Equal(Result.Succeeded, new AutoScoreCmpCommand().DoCommand(Model(dir, "more.rvt", false, "名称", "名称;面积"), ref none));
            Assert.Equal(100, double.Parse(Value(exam, "newScore")), 6);
            Assert.Equal(Result.Succeeded, new AutoScoreCmpCommand().DoCommand(Model(dir, "none.rvt", false), ref none));
            Assert.Equal(98, double.Parse(Value(exam, "newScore")), 6);
        }

        [Fact]
        public void ARailingWithAFractionalLengthScoresTheSameModelFull()
        {
            string dir = NewExam(out string exam);
            SaveAnswer(Railed(Model(dir, "teacher.rvt", false)), dir);

            string none = "";
            Assert.Equal(Result.Succeeded, new AutoScoreCmpCommand().DoCommand(Railed(Model(dir, "same.rvt", false)), ref none));
            Assert.Equal(100, double.Parse(Value(exam, "newScore")), 6);
        }

        [Fact]
        public void AFamilyElementWithoutAMaterialParameterIsScored()
        {
            string dir = NewExam(out string exam);
            SaveAnswer(Family(dir, "teacher.rfa", 1), dir);

            // The block without 材质 keeps its volume and area (45% + 45%) and misses the answer's material.
            string none = "";
            Assert.Equal(Result.Succeeded, new AutoScoreCmpCommand().DoCommand(Family(dir, "student.rfa", 1, false), ref none));
            Assert.Equal(90, double.Parse(Value(exam, "newScore")), 6);
        }

        /// <summary>
        /// A folder with the exam INI the exam client hands to the add-in at start (answer.pbim, full score 100).
        /// </summary>
        private static string NewExam(out string exam)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            exam = Path.Combine(dir, "exam.ini");
            File.WriteAllText(exam, "[AppInfo]\nanswerPath=" + Path.Combine(dir, "answer.pbim") + "\nFullScore=100\n");
            ModelExportUI.sProjectIniPath = exam;
            return dir;
        }

        /// <summary>
        /// The teacher saves the answer as answer.pbim and keeps the default weights.
        /// </summary>
        private static void SaveAnswer(UIApplication uiapp, string dir)
        {
            using (new DialogUser(new Queue<string>(new[] { Path.Combine(dir, "answer.pbim") })))
            {
                string message = "";
                new AutoScoreSaveCommand().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
            }
        }

        /// <summary>
        /// A family of one 2×2 ft concrete block of the given height.
        /// </summary>
        private static UIApplication Family(string dir, string name, double height, bool material = true)
        {
            var app = new Application("2018");
            Document doc = app.NewFamilyDocument("");
            Material concrete = doc.AddMaterial("混凝土", new Color(192, 192, 192));
            var loop = new CurveLoop();
            var p = new[] { new XYZ(0, 0, 0), new XYZ(2, 0, 0), new XYZ(2, 2, 0), new XYZ(0, 2, 0) };
            for (int i = 0; i < 4; i++) loop.Append(Line.CreateBound(p[i], p[(i + 1) % 4]));
            Element block = doc.AddElement(new Element());
            block.SetName("拉伸").SetCategory(doc.Settings.Categories.get_Item(BuiltInCategory.OST_GenericModel));
            block.AddGeometry(GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, XYZ.BasisZ, height,
                new SolidOptions(concrete.Id, ElementId.InvalidElementId)));
            if (material)
                block.AddParameter("材质", concrete.Id, group: BuiltInParameterGroup.PG_MATERIALS);
            doc.AddView3D("{三维}");
            return Open(doc, Path.Combine(dir, name));
        }

        /// <summary>
        /// The sample model with a schedule for each given column list ("名称;面积").
        /// </summary>
        private static UIApplication Model(string dir, string name, bool changed, params string[] schedules)
        {
            var app = new Application("2018");
            Document doc = SampleModel.Build(app, changed);
            foreach (string columns in schedules)
            {
                ViewSchedule schedule = doc.AddElement(new ViewSchedule());
                schedule.SetName("明细表 " + columns);
                string[] names = columns.Split(';');
                for (int i = 0; i < names.Length; i++)
                    schedule.GetTableData().GetSectionData(SectionType.Body).SetCellText(0, i, names[i]);
            }
            return Open(doc, Path.Combine(dir, name));
        }

        /// <summary>
        /// Adds a 12.3 ft railing to the model (saved again).
        /// </summary>
        private static UIApplication Railed(UIApplication uiapp)
        {
            Document doc = uiapp.ActiveUIDocument.Document;
            Material steel = doc.AddMaterial("钢", new Color(128, 128, 128));
            var loop = new CurveLoop();
            var p = new[] { new XYZ(0, 0, 0), new XYZ(12.3, 0, 0), new XYZ(12.3, 0.1, 0), new XYZ(0, 0.1, 0) };
            for (int i = 0; i < 4; i++) loop.Append(Line.CreateBound(p[i], p[(i + 1) % 4]));
            Element railing = doc.AddElement(new Element());
            railing.SetName("900mm").SetCategory(doc.AddCategory("栏杆扶手"));
            railing.AddGeometry(GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, XYZ.BasisZ, 3,
                new SolidOptions(steel.Id, ElementId.InvalidElementId)));
            railing.AddParameter("长度", 12.3, group: BuiltInParameterGroup.PG_GEOMETRY);
            doc.Save();
            return uiapp;
        }

        private static UIApplication Open(Document doc, string path)
        {
            doc.SaveAs(path);
            var uiapp = new UIApplication(doc.Application);
            uiapp.ActivateDocument(doc);
            return uiapp;
        }

        private static string Value(string ini, string key)
        {
            return File.ReadAllLines(ini).Last(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
        }
    }
}
