using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using FenleVio.DLLImportInterface;
using FenleVio.QDDE;
using FenleVio.RevitExport;
using VeldeVo.Common.CommonClass;
using VeldeVo.Common.Controls.DataGridTreeView;
using VeldeVo.Common.Controls.ProgressBar;
using VeldeVo.Common.RevitClass;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.MainUI.CommonForm;
using VeldeVo.MainModel.MainUI.ComTypeMaping;
using VeldeVo.MainModel.RevitControlService.CommonClass;

namespace FenleVio
{
    /// <summary>
    /// 土建导出：按规则（TjRevitMap.xml）把模型构件对应到算量构件类型，导出楼层、轴网与构件到 pbim，再导出清单定额与定额对比数据
    /// </summary>
    public class RevitExportFrm : Form
    {
        private readonly ExternalCommandData commandData;
        private readonly string resourcePath;
        private readonly TreeGridView grid = new TreeGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly TreeView treeMap = new TreeView { Visible = false, Size = new Size(180, 200) };
        private readonly Timer timer = new Timer { Interval = 500 };
        private readonly RevitMapSetFrm mapSetFrm = new RevitMapSetFrm("TjRevitMap.xml");
        private readonly ExportFrmControl exportFrmControl;
        private Export_Floor exportFloor;
        private List<FamilyData> familyDatas = new List<FamilyData>();
        private List<Element> elements = new List<Element>();

        public RevitExportFrm(ExternalCommandData commandData, string httpResoure)
        {
            this.commandData = commandData;
            resourcePath = httpResoure;
            Text = "土建导出";
            ClientSize = new Size(420, 480);
            StartPosition = FormStartPosition.CenterScreen;
            grid.Columns.Add(new TreeCheckBoxGridColumn { HeaderText = "" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Revit类型" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "算量构件类型" });
            var export = new Button { Text = "导出", Dock = DockStyle.Bottom };
            export.Click += (s, e) => Export();
            Controls.Add(treeMap);
            Controls.Add(grid);
            Controls.Add(export);
            exportFrmControl = new ExportFrmControl(grid, treeMap, timer, ClientSize.Height);
            exportFrmControl.TreeViewDataIni(mapSetFrm.m_PmBimRevitMap, treeMap);
            treeMap.AfterSelect += exportFrmControl.treeViewMapnode_MouseDoubleClick;
            grid.MouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    treeMap.Visible = true;
                    treeMap.BringToFront();
                    treeMap.Focus();
                    timer.Enabled = true;
                }
            };
        }

        private Document Doc
        {
            get { return commandData.Application.ActiveUIDocument.Document; }
        }

        /// <summary>
        /// 确认楼层后，取出各楼层上的模型构件，按类型与楼层归并；楼层确认被取消或没有楼层时返回 false
        /// </summary>
        public bool FamilyTypeMaping(object sender, EventArgs e)
        {
            exportFloor = new Export_Floor(Doc, commandData);
            exportFloor.DataIni();
            LevelCheckFrm levelCheckForm = new LevelCheckFrm(exportFloor.revitLevel.levelDataArr);
            if (levelCheckForm.ShowDialog() != DialogResult.OK || levelCheckForm.Levels.Count == 0)
            {
                return false;
            }
            exportFloor.revitLevel.levelDataArr = levelCheckForm.Levels;
            exportFloor.revitLevel.LevelIni();
            grid.Rows.Clear();
            var levelIds = exportFloor.revitLevel.levelDataArr.Select(l => l.Id).ToList();
            elements = new FilteredElementCollector(Doc).WhereElementIsNotElementType().ToElements()
                .Where(x => levelIds.Contains(x.LevelId) && x.Category != null && x.Category.CategoryType == CategoryType.Model && !(x is MEPCurve)).ToList();
            familyDatas = new List<FamilyData>();
            foreach (Element x in elements)
            {
                if (familyDatas.Any(f => f.Id == x.GetTypeId() && f.LevelId == x.LevelId))
                {
                    continue;
                }
                Element type = Doc.GetElement(x.GetTypeId());
                int comType = RevitElementCommon.ReadRarm(x);
                familyDatas.Add(new FamilyData
                {
                    Id = x.GetTypeId(), LevelId = x.LevelId, CaragoryName = x.Category.Name, IsExport = true,
                    Name = type is FamilySymbol ? ((FamilySymbol)type).FamilyName : x.Category.Name,
                    FamilyTypeName = type == null ? x.Name : type.Name,
                    ComType = comType != 0 ? comType : RevitElementCommon.ReadRarm(type)
                });
            }
            exportFrmControl.TreeGridViewDataAdd(familyDatas, mapSetFrm.m_PmBimRevitMap);
            return true;
        }

        private void Export()
        {
            SaveFileDialog diag = new SaveFileDialog { Filter = "品茗BIM文件(*.pbim)|*.pbim" };
            if (diag.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string savePath = diag.FileName;
            UIApplication uiApp = commandData.Application;
            TextWriteRead log = new TextWriteRead(Path.Combine(resourcePath, "界面数据", "RevitLog.txt"));
            log.CreateText();
            log.Clear();
            foreach (TreeGridNode node in grid.Nodes)
            {
                foreach (TreeGridNode row in node.Nodes)
                {
                    ((FamilyData)row.Tag).IsExport = Convert.ToBoolean(row.Cells[0].Value);
                }
            }
            if (File.Exists(savePath))
            {
                File.Delete(savePath);
            }
            try
            {
                CSDataSetExportInterface.ConnectDataBase(resourcePath, savePath);
                CSDataSetExportInterface.ComIDAutoCreate(0);
                ProgressBarUtils.Instance.SetProgressPos("正在导出楼层，请稍候...", false);
                string guid = DocumentGuidControl.GetGuid(Doc);
                if (string.IsNullOrEmpty(guid))
                {
                    using (Transaction transaction1 = new Transaction(Doc, "添加扩展属性"))
                    {
                        transaction1.Start();
                        guid = DocumentGuidControl.SetGuid(Doc);
                        transaction1.Commit();
                    }
                    Doc.Save();
                }
                exportFloor.DoExportFloor(guid);
                var axisExport = new Export_Axis(Doc);
                if (axisExport.DataIni())
                {
                    axisExport.ExportAxis(exportFloor.revitLevel.levelDataArr);
                }
                ProgressBarUtils.Instance.SetProgressPos("正在导出构件，请稍候...", false);
                ExportComponents();
            }
            finally
            {
                CSDataSetExportInterface.DisConnectDataBase();
            }
            Qdde.ExportTJQdde(savePath, uiApp);
            Qdde.ExportQDDECompairsonData(savePath, uiApp);
            ProgressBarUtils.Instance.CloseProgressInfo();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 每个要导出的类型（每楼层）登记一个构件，各模型构件作为其实体（插入点，毫米）；没有算量构件类型的记入日志
        /// </summary>
        private void ExportComponents()
        {
            EorrShowFrm.ExportCount = 0;
            EorrShowFrm.TotalCount = elements.Count;
            int comId = 103;
            CSDataSetExportInterface.CreateConnectTransaction();
            foreach (FamilyData data in familyDatas.Where(f => f.IsExport && f.ComType != 0))
            {
                LevelData level = exportFloor.revitLevel.levelDataArr.First(l => l.Id == data.LevelId);
                data.FloorId = level.FloorId;
                int id = comId++;
                if (CSDataSetExportInterface.RegGjAz(data.FamilyTypeName, data.ComType, data.FloorId, "", new List<ParmInfo>(), ref id) == 0)
                {
                    data.ComId = id;
                }
            }
            CSDataSetExportInterface.DeleteConnectTransaction();
            CSDataSetExportInterface.CreateConnectBIMTransaction();
            foreach (Element x in elements)
            {
                FamilyData data = familyDatas.First(f => f.Id == x.GetTypeId() && f.LevelId == x.LevelId);
                if (!data.IsExport || data.ComId == 0)
                {
                    TextWriteRead.instance.AddLine(string.Format("{0}|{1}|{2}", x.Id, x.Name, data.IsExport ? "没有对应的构件类型" : "没有选择对应类型"));
                    continue;
                }
                var parmMap = new Data.CBim_DetailParmMap();
                parmMap.AddIntValue(3U, data.ComId);
                parmMap.AddIntValue(4U, data.ComType);
                LocationPoint lp = x.Location as LocationPoint;
                LocationCurve lc = x.Location as LocationCurve;
                XYZ pt = lp != null ? lp.Point : lc != null ? lc.Curve.GetEndPoint(0) : null;
                if (pt != null)
                {
                    parmMap.AddXYZValue(20004U, VeldeVo.Common.RevitClass.Utils.UnitTransUtils.PointFeetToMM(pt));
                }
                int err = 0;
                if (CSDataSetExportInterface.AddSimEntInfo(data.FloorId, data.ComType, data.ComId, x.Id.IntegerValue.ToString(), ref parmMap, ref err, false) != -1)
                {
                    EorrShowFrm.ExportCount++;
                }
            }
            CSDataSetExportInterface.DeleteConnectBIMTransaction();
        }
    }
}
