// Stand-in for the model format converter behind Dotranse (absent here: it always refuses); the rest is the output interface's own logic, in managed code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using VeldeVo.Common.CommonClass;
using VeldeVo.Common.MFCDll;
using VeldeVo.ImportExport.Data.Data;
using PmOutPutEnt3d.Common;

namespace PmOutPutEnt3d
{
    /// <summary>
    /// 模型输出接口。一次导出由 BeginOutPut 开始：导出操作（CPBimExportOpr）把构件、显示数据、材质、版本与工程信息
    /// 逐条记录到输出文件，这里另记构件类型、楼层、轴网与工程信息；FinishOutPut 把这些写成模型数据库（pbim，SQLite），
    /// 取代输出文件中的记录。也能连接已有的模型文件，读出构件的显示数据
    /// </summary>
    public static class PMOutPutInterface
    {
        private class ComTypeInfo { public string Name; public int Level; public int ComType; }
        private class FloorInfo { public int Id; public string Name; public double Elevation; public double Height; }

        private static string s_outPath;
        private static readonly List<ComTypeInfo> s_comTypes = new List<ComTypeInfo>();
        private static readonly List<FloorInfo> s_floors = new List<FloorInfo>();
        private static readonly Dictionary<string, string> s_projectInfo = new Dictionary<string, string>();
        private static string s_axisInfo;
        private static CBimConnectOpr s_readOpr;

        /// <summary>
        /// 开始一次输出：输出文件已由导出操作建立
        /// </summary>
        public static void BeginOutPut(string sPath)
        {
            s_outPath = sPath;
            s_comTypes.Clear();
            s_floors.Clear();
            s_projectInfo.Clear();
            s_axisInfo = null;
        }

        public static void OutPutLog(StringBuilder sInfo)
        {
            LogClass.GetInstance("").AddLog("OutPut: " + sInfo);
        }

        /// <summary>
        /// 构件类型：iLevel 0 为大类（类别），1 为其下的小类（族类型）
        /// </summary>
        public static void InsertComTypeInfo(StringBuilder sName, int iLevel, int iComType)
        {
            s_comTypes.Add(new ComTypeInfo { Name = sName.ToString(), Level = iLevel, ComType = iComType });
        }

        /// <summary>
        /// 楼层：标高与层高（毫米）
        /// </summary>
        public static void InsertFloor(int iFloorId, string sName, double dElevation, double dHeight)
        {
            s_floors.Add(new FloorInfo { Id = iFloorId, Name = sName, Elevation = dElevation, Height = dHeight });
        }

        public static void SetAxisInfo(string sAxisInfo)
        {
            s_axisInfo = sAxisInfo;
        }

        public static void AddProjectInfo(string sName, string sValue)
        {
            s_projectInfo[sName] = sValue;
        }

        /// <summary>
        /// 结束输出：把输出文件中的记录与这里记下的信息写成模型数据库（同一路径）；没有进行中的输出时什么也不做
        /// </summary>
        public static void FinishOutPut()
        {
            string path = s_outPath;
            s_outPath = null;
            if (path == null || !File.Exists(path))
            {
                return;
            }
            List<string[]> records = File.ReadAllLines(path, Encoding.UTF8).Select(l => l.Split('\t')).ToList();
            CBimConnectOpr opr = new CBimConnectOpr();
            if (!opr.CreateDb(path))
            {
                return;
            }
            try
            {
                WriteDb(opr, records);
            }
            finally
            {
                opr.Close();
            }
        }

        /// <summary>
        /// 模型版本（ProjectCode 的 DefVersion）
        /// </summary>
        public const string ModelVersion = "2";

        /// <summary>
        /// 模型查看器读的表（060 的 DaoFloor、DaoProjectCode、Daoshowenttable、Daogjparminfo）：楼层、工程信息与模型版本、
        /// 构件的显示数据、参数及参数文字。土建与安装的导出（052 CSDataSetExportInterface）也建这些表
        /// </summary>
        public static List<CSQLDataSet> ReaderTables()
        {
            const CPMDataSet_CellBase.FieldType I = CPMDataSet_CellBase.FieldType.FT_Int, S = CPMDataSet_CellBase.FieldType.FT_String;
            return new List<CSQLDataSet>
            {
                Table("floor", "ID", I, "ShowID", I, "LCMC", S, "CS", I, "CG", S, "LDMBG", I, "LCXZ", S, "TQD", S, "ZDJ", S,
                    "SJDJ", S, "FileName", S, "BZ", S, "ZTJZMJ", S, "YTJZMJ", S, "JSS", S, "BH", I, "DMJ", I),
                Table("gjparminfo", "id", I, "gjid", I, "parmtype", I, "parmnameid", I, "parmvalueid", I),
                Table("showenttable", "id", I, "gjid", I, "buffer", S, "rev", I, "delrev", I, "proid", I, "modelext", S, "privategj", I),
                Table("parmtextid", "id", I, "name", S),
                Table("ProjectCode", "ParmName", S, "ParmValue", S),
            };
        }

        private static CSQLDataSet Table(string name, params object[] fields)
        {
            CSQLDataSet table = new CSQLDataSet { TableName = name };
            for (int i = 0; i < fields.Length; i += 2)
            {
                table.AddField((string)fields[i], (CPMDataSet_CellBase.FieldType)fields[i + 1]);
            }
            table.SetFieldPK(0);
            return table;
        }

        /// <summary>
        /// 建表并连到模型数据库；不给字段时为查看器读的表（ReaderTables）之一
        /// </summary>
        private static CSQLDataSet NewTable(CBimConnectOpr opr, string name, params object[] fields)
        {
            CSQLDataSet table = fields.Length > 0 ? Table(name, fields) : ReaderTables().First(t => t.TableName == name);
            opr.DoCreateSQLTable(table);
            table.SetConnectOpr(opr);
            return table;
        }

        private static void Row(CSQLDataSet table, params object[] values)
        {
            int row = table.InsertRow();
            for (int i = 0; i < values.Length; i++)
            {
                string field = table.GetFieldName(i);
                if (values[i] is int) table.SetAsInteger(field, row, (int)values[i]);
                else table.SetAsString(field, row, Convert.ToString(values[i], CultureInfo.InvariantCulture));
            }
        }

        private static void WriteDb(CBimConnectOpr opr, List<string[]> records)
        {
            const CPMDataSet_CellBase.FieldType I = CPMDataSet_CellBase.FieldType.FT_Int, S = CPMDataSet_CellBase.FieldType.FT_String;

            CSQLDataSet floor = NewTable(opr, "floor");
            foreach (FloorInfo f in s_floors)
            {
                Row(floor, f.Id, f.Id, f.Name, f.Id, Math.Round(f.Height).ToString(CultureInfo.InvariantCulture), (int)Math.Round(f.Elevation));
            }
            floor.DoUpdataSql();

            CSQLDataSet comtype = NewTable(opr, "comtypeinfo", "id", I, "comtype", I, "name", S, "level", I);
            foreach (ComTypeInfo c in s_comTypes.GroupBy(c => c.ComType).Select(g => g.First()))
            {
                Row(comtype, comtype.RowCount + 1, c.ComType, c.Name, c.Level);
            }
            comtype.DoUpdataSql();

            CSQLDataSet components = NewTable(opr, "components", "ID", I, "ComName", S, "FloorID", I, "ComType", I);
            CSQLDataSet gjindex = NewTable(opr, "gjindexinfo", "id", I, "comid", I, "handle", S);
            CSQLDataSet gjparm = NewTable(opr, "gjparminfo");
            CSQLDataSet showent = NewTable(opr, "showenttable");
            var texts = new Dictionary<string, int>();
            var comIds = new HashSet<int>();
            var entities = records.Where(r => r[0] == "ENTITY" && r.Length >= 8).ToList();
            int nextComId = entities.Select(r => int.Parse(r[4])).Where(c => c > 0).DefaultIfEmpty(0).Max();
            foreach (string[] e in entities)
            {
                // ENTITY 序号 楼层 构件类型 构件编号 名称 句柄 参数(base64) 显示名
                int gjId = int.Parse(e[1]) + 1;
                int comId = int.Parse(e[4]);
                if (comId <= 0)
                {
                    comId = ++nextComId;
                }
                if (comIds.Add(comId))
                {
                    Row(components, comId, e[5], int.Parse(e[2]), int.Parse(e[3]));
                }
                Row(gjindex, gjId, comId, e[6]);
                foreach (PmGJParm parm in ReadParms(Convert.FromBase64String(e[7])))
                {
                    Row(gjparm, gjparm.RowCount + 1, gjId, parm.ParmType, TextId(texts, parm.ParmName), TextId(texts, parm.ParmValue));
                }
                string shows = string.Join("\n", records.Where(r => r[0] == "SHOW" && r[1] == e[1]).Select(r => string.Join("\t", r.Skip(2))));
                Row(showent, showent.RowCount + 1, gjId, shows, 1, 0);
            }
            components.DoUpdataSql();
            gjindex.DoUpdataSql();
            gjparm.DoUpdataSql();
            showent.DoUpdataSql();

            CSQLDataSet parmtext = NewTable(opr, "parmtextid");
            foreach (var t in texts)
            {
                Row(parmtext, t.Value, t.Key);
            }
            parmtext.DoUpdataSql();

            CSQLDataSet material = NewTable(opr, "materialinfo", "id", I, "name", S, "red", I, "green", I, "blue", I, "transparency", I,
                "shininess", S, "smoothness", S, "reflectivity", S, "texture", S, "texturemode", I);
            foreach (string[] m in records.Where(r => r[0] == "MATERIAL" && r.Length >= 12))
            {
                Row(material, int.Parse(m[1]), m[2], int.Parse(m[3]), int.Parse(m[4]), int.Parse(m[5]), int.Parse(m[6]), m[7], m[8], m[9], m[10], int.Parse(m[11]));
            }
            material.DoUpdataSql();

            // 工程信息与模型版本：2 起为显示数据在 showenttable 中的模型
            CSQLDataSet project = NewTable(opr, "ProjectCode");
            var projectInfo = records.Where(r => (r[0] == "PROJECTINFO" || r[0] == "VERSION") && r.Length >= 3).Select(r => new[] { r[1], r[2] })
                .Concat(s_projectInfo.Select(p => new[] { p.Key, p.Value })).Concat(new[] { new[] { "DefVersion", ModelVersion } });
            foreach (string[] p in projectInfo)
            {
                Row(project, p[0], p[1]);
            }
            project.DoUpdataSql();

            CSQLDataSet translate = NewTable(opr, "comtypetranslate", "comtype", I, "translatetype", I);
            foreach (string[] c in records.Where(r => r[0] == "COMTYPE" && r.Length >= 3))
            {
                Row(translate, int.Parse(c[1]), int.Parse(c[2]));
            }
            translate.DoUpdataSql();

            CSQLDataSet axis = NewTable(opr, "axisshowinfo", "id", I, "floorid", I, "buffer", S);
            if (s_axisInfo != null)
            {
                Row(axis, 1, 0, s_axisInfo);
            }
            axis.DoUpdataSql();
        }

        private static int TextId(Dictionary<string, int> texts, string text)
        {
            text = text ?? "";
            int id;
            if (!texts.TryGetValue(text, out id))
            {
                id = texts.Count + 1;
                texts[text] = id;
            }
            return id;
        }

        /// <summary>
        /// 构件参数块：个数，然后每个参数的类型、名称与值（PmGJParm.ToArchive 写的格式）
        /// </summary>
        private static List<PmGJParm> ReadParms(byte[] data)
        {
            var parms = new List<PmGJParm>();
            if (data.Length == 0)
            {
                return parms;
            }
            using (CPmArchiveBase archive = new CPmArchiveBase())
            {
                archive.AddData(data, data.Length);
                archive.SeekToStart();
                int count = 0;
                archive.ReadData(ref count);
                for (int i = 0; i < count; i++)
                {
                    PmGJParm parm = new PmGJParm();
                    int type = 0;
                    string name = "", value = "";
                    archive.ReadData(ref type);
                    parm.GetGb2312Data(archive, ref name);
                    parm.GetGb2312Data(archive, ref value);
                    parm.ParmType = type;
                    parm.ParmName = name;
                    parm.ParmValue = value;
                    parms.Add(parm);
                }
            }
            return parms;
        }

        /// <summary>
        /// 连接已有的模型文件（读），成功为 0
        /// </summary>
        public static int OutPutEnt3d_Connect(StringBuilder sFileName)
        {
            OutPutEnt3d_DisConnect();
            CBimConnectOpr opr = new CBimConnectOpr();
            if (!opr.ConnectDb(false, sFileName.ToString()) || !opr.IsTableExsit("showenttable"))
            {
                opr.Close();
                return 1;
            }
            s_readOpr = opr;
            return 0;
        }

        public static void OutPutEnt3d_DisConnect()
        {
            if (s_readOpr != null)
            {
                s_readOpr.Close();
                s_readOpr = null;
            }
        }

        /// <summary>
        /// 构件的显示数据：存档为 1、块数，然后每块网格一条 CDataInfo（第 3 版：点、法向、贴图坐标、面表、材质、可见、
        /// 双面、数据类型、可选）。数据在非托管内存中，用 DeleteMem 释放。没有连接或没有该构件时返回非 0
        /// </summary>
        public static int OutPutEnt3d_DoAnaylseEntData(int iGjId, ref IntPtr pData, ref int iDataLen)
        {
            if (s_readOpr == null)
            {
                return 1;
            }
            CSQLTableCtrl ctrl = null;
            s_readOpr.GetSQLTableCtrl("select buffer from showenttable where gjid = ?", ref ctrl);
            ctrl.BindAsInterger("gjid", iGjId);
            ctrl.UpdateRecord();
            string buffer = null;
            if (ctrl.TableNextRow())
            {
                ctrl.GetAsString("buffer", ref buffer);
            }
            ctrl.Dispose();
            if (buffer == null)
            {
                return 1;
            }
            // 每行：种类 材质 比例 点(x,y,z,...) 面表
            List<string[]> shells = buffer.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('\t'))
                .Where(f => f.Length >= 5 && f[0] == "CShellStruct").ToList();
            using (CPmArchiveBase archive = new CPmArchiveBase())
            {
                archive.AddData(1);
                archive.AddData(shells.Count);
                foreach (string[] f in shells)
                {
                    float scale = float.Parse(f[2], CultureInfo.InvariantCulture);
                    List<float> points = Numbers(f[3]).Select(v => (float)(v * scale)).ToList();
                    List<int> faces = Numbers(f[4]).Select(v => (int)v).ToList();
                    archive.AddData(3);
                    archive.AddData(0);
                    archive.AddData(points.Count);
                    foreach (float v in points) archive.AddData(v);
                    archive.AddData(0);
                    archive.AddData(0);
                    archive.AddData(faces.Count);
                    foreach (int v in faces) archive.AddData(v);
                    archive.AddData(int.Parse(f[1], CultureInfo.InvariantCulture));
                    archive.AddData(1);
                    archive.AddData(0);
                    archive.AddData(1);
                    archive.AddData(1);
                }
                iDataLen = archive.GetDataLen();
                byte[] bytes = new byte[iDataLen];
                archive.GetSafePtrData(ref bytes);
                pData = Marshal.AllocHGlobal(iDataLen);
                Marshal.Copy(bytes, 0, pData, iDataLen);
            }
            return 0;
        }

        private static IEnumerable<double> Numbers(string csv)
        {
            return csv.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture));
        }

        public static void DeleteMem(IntPtr pData)
        {
            Marshal.FreeHGlobal(pData);
        }

        /// <summary>
        /// 模型文件转成其它格式（如 2 = skp）：这里没有格式转换程序，总是失败，原因写入 sErrInfo
        /// </summary>
        public static int Dotranse(int iFromType, int iToType, StringBuilder sFromFile, StringBuilder sToFile, StringBuilder sErrInfo)
        {
            sErrInfo.Clear().Append("没有模型格式转换程序，不能转换为类型 " + iToType);
            return 1;
        }
    }
}
