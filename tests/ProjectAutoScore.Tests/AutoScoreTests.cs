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
        private static UIApplication Family(string dir, string name, double height)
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
            block.AddParameter("材质", concrete.Id, group: BuiltInParameterGroup.PG_MATERIALS);
            doc.AddView3D("{三维}");
            return Open(doc, Path.Combine(dir, name));
        }

        private static UIApplication Model(string dir, string name, bool changed)
        {
            var app = new Application("2018");
            return Open(SampleModel.Build(app, changed), Path.Combine(dir, name));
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
