using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Newtonsoft.Json;

namespace VeldeVo.ImportExport.Management.RevitExport
{
    /// <summary>
    /// 轴网导出：把文档的轴线按横向（HOR）、纵向（VER）、斜向（OBL）、圆弧（ARC）与其它（OTHER）分组，
    /// 每组是以 '|' 分隔的记录串：直线 12 段，圆弧 21 段；[0] 名称，[1] 图元编号，[2] 类别（1 直线，2 圆弧），
    /// [8],[9] 起点 X,Y，[10],[11] 终点 X,Y（英尺），圆弧另有 [12],[13] 圆心 X,Y，[14] 半径，[19],[20] 起止角（弧度，逆时针为正）；其余段留空
    /// </summary>
    public class Export_Axis
    {
        private readonly Document m_doc;
        private readonly Dictionary<string, List<string>> m_groups = new Dictionary<string, List<string>>();

        public Export_Axis(Document doc)
        {
            m_doc = doc;
        }

        /// <summary>
        /// 收集轴线；文档没有轴线时返回 false
        /// </summary>
        public bool DataIni()
        {
            m_groups.Clear();
            foreach (string key in new[] { "ARC", "HOR", "SYMBOL", "VER", "OBL", "OTHER" })
            {
                m_groups[key] = new List<string>();
            }
            List<Grid> grids = new FilteredElementCollector(m_doc).OfClass(typeof(Grid)).Cast<Grid>().ToList();
            foreach (Grid grid in grids)
            {
                Curve curve = grid.Curve;
                if (curve == null)
                {
                    continue;
                }
                string[] fields;
                XYZ p0 = curve.GetEndPoint(0), p1 = curve.GetEndPoint(1);
                Arc arc = curve as Arc;
                if (arc != null)
                {
                    fields = new string[21];
                    double start = Math.Atan2(p0.Y - arc.Center.Y, p0.X - arc.Center.X);
                    double sweep = arc.GetEndParameter(1) - arc.GetEndParameter(0);
                    fields[12] = F(arc.Center.X);
                    fields[13] = F(arc.Center.Y);
                    fields[14] = F(arc.Radius);
                    fields[19] = F(start);
                    fields[20] = F(arc.Normal.Z < 0 ? start - sweep : start + sweep);
                    m_groups["ARC"].Add(Fill(fields, grid, 2, p0, p1));
                }
                else if (curve is Line)
                {
                    fields = new string[12];
                    XYZ dir = (p1 - p0).Normalize();
                    string key = Math.Abs(dir.Y) < 1e-6 ? "HOR" : Math.Abs(dir.X) < 1e-6 ? "VER" : "OBL";
                    m_groups[key].Add(Fill(fields, grid, 1, p0, p1));
                }
                else
                {
                    fields = new string[12];
                    m_groups["OTHER"].Add(Fill(fields, grid, 0, p0, p1));
                }
            }
            return grids.Count > 0;
        }

        private static string Fill(string[] fields, Grid grid, int kind, XYZ p0, XYZ p1)
        {
            fields[0] = grid.Name;
            fields[1] = grid.Id.IntegerValue.ToString(CultureInfo.InvariantCulture);
            fields[2] = kind.ToString(CultureInfo.InvariantCulture);
            fields[8] = F(p0.X);
            fields[9] = F(p0.Y);
            fields[10] = F(p1.X);
            fields[11] = F(p1.Y);
            return string.Join("|", fields.Select(f => f ?? ""));
        }

        private static string F(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 轴网数据：各组记录串的 JSON（UTF-8），size 为字节数
        /// </summary>
        public void GetDetailParmMap(ref byte[] buffer, ref int size)
        {
            var map = m_groups.ToDictionary(g => g.Key, g => string.Join("|", g.Value));
            buffer = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(map));
            size = buffer.Length;
        }
    }
}
