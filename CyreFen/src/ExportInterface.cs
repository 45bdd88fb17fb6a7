using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PmOutPutEnt3d;

namespace CyreFen
{
    /// <summary>
    /// 一个模型文件（pbim）的位置
    /// </summary>
    public class pBimFile
    {
        public pBimFile(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }
    }

    /// <summary>
    /// P-BIM 模型导出：当前文档的三维模型写成模型文件
    /// </summary>
    public class ExportInterface
    {
        private readonly ExternalCommandData commandData;
        private readonly pBimFile file;

        public ExportInterface(ExternalCommandData commandData, pBimFile file)
        {
            this.commandData = commandData;
            this.file = file;
        }

        /// <summary>
        /// 导出失败时抛出异常（带原因）
        /// </summary>
        public void DoExport()
        {
            string err = "";
            if (!new OutPutEnt3d().DoOutPutEnt(commandData.Application.ActiveUIDocument.Document, null, file.FilePath, ref err))
            {
                throw new InvalidOperationException(err);
            }
        }
    }

    /// <summary>
    /// 模型复用：把云端模型文件（pbim）的楼层作为标高带进当前文档（已有同高的标高时不再建）。土建与安装模型的楼层表相同
    /// </summary>
    public class ImportInterface
    {
        public void TjImport(ExternalCommandData commandData, string path)
        {
            ImportFloors(commandData.Application.ActiveUIDocument.Document, path, "土建模型复用");
        }

        public void MepImport(ExternalCommandData commandData, string path)
        {
            ImportFloors(commandData.Application.ActiveUIDocument.Document, path, "安装模型复用");
        }

        private static void ImportFloors(Document doc, string path, string name)
        {
            if (!File.Exists(path))
            {
                return;
            }
            var levels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().ToList();
            using (var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = path, ReadOnly = true }.ConnectionString))
            using (Transaction t = new Transaction(doc, name))
            {
                connection.Open();
                t.Start();
                using (var cmd = new SQLiteCommand("select LCMC, LDMBG from floor order by LDMBG", connection))
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        double elevation = Convert.ToDouble(reader.GetValue(1)) / 304.8;
                        if (levels.Any(l => Math.Abs(l.Elevation - elevation) < 1e-6))
                        {
                            continue;
                        }
                        Level level = Level.Create(doc, elevation);
                        level.Name = reader.GetValue(0).ToString();
                        levels.Add(level);
                    }
                }
                t.Commit();
            }
        }
    }
}
