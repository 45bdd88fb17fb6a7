/*
 * Revit dialog that collects MEP equipment and line families on user-chosen levels and exports
 * them, with floors and axes, into a .pbim database file. FamilyTypeMaping, run from btnReGet,
 * asks for levels and builds the collectors and the grid rows. btnExport_Click then reuses those
 * same objects. Because of this, extraction must succeed before export. The export copies a
 * template file, opens a database connection and writes floors, axes, point and line components in
 * that order. It always saves and disconnects before the optional 3D and report exports that take
 * the saved path.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using FenleVio.Common;
using FenleVio.DLLImportInterface;
using FenleVio.QDDE;
using FenleVio.RevitExport;
using VeldeVo.Common.CommonClass;
using VeldeVo.Common.Controls;
using VeldeVo.Common.Controls.DataGridTreeView;
using VeldeVo.Common.Controls.ProgressBar;
using VeldeVo.Common.RevitClass;
using VeldeVo.Common.RevitClass.CommonRevitClass;
using VeldeVo.Common.RevitClass.ProgressControl;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.MainUI.CommonForm;
using VeldeVo.MainModel.MainUI.ComTypeMaping;
using PmOutPutEnt3d.Common;
using System;
using System.Windows.Forms;

namespace CyreFen.Forms
{
    public partial class MepExportFrm : System.Windows.Forms.Form
    {
        private ExternalCommandData commandData;
        private UIApplication uiApp;
        private Document doc;
        private string path;
        CProgressDlg_Control proDlg = new CProgressDlg_Control();
        private RevitMapSetFrm mapSetFrm;
        /// <summary>
        /// The two collector fields and exportFloor below stay null until FamilyTypeMaping
        /// succeeds. btnExport_Click relies on them.
        /// </summary>
        CyreFen.MepExportControl.BimMepEquipmentExportContorl equipmentExportContorl;
        CyreFen.MepExportControl.MepExportEntity mepLineEntity;
        Export_Floor exportFloor;
        ExportFrmControl exportFrmControl;
        public TextWriteRead logForMy;
        public CodeWatch codewatch = new CodeWatch();
        public MepExportFrm(ExternalCommandData cData)
        {
            InitializeComponent();
            commandData = cData;
            uiApp = commandData.Application;
            doc = uiApp.ActiveUIDocument.Document;
            RevitComIdManger revitComIdManger = new RevitComIdManger(doc);
            path = ApplicationPath.GetParentPathOfCurrent;
            // The log file sits under the 界面数据 folder next to the application. It is created and
            // then emptied each time this form is constructed.
            logForMy = new TextWriteRead(System.IO.Path.Combine(path, @"界面数据\RevitLog.txt"));
            logForMy.CreateText();
            logForMy.Clear();
            // The helper shares the grid, the hidden mapping tree view and timer1 with this form,
            // and it also receives the form height.
            exportFrmControl = new ExportFrmControl(this.treeGridExport, treeViewMapnode, timer1, this.Height);
            // This one rules instance is reused by btnGZK_Click. FamilyTypeMaping reads its
            // m_PmBimRevitMap again on every run.
            mapSetFrm = new RevitMapSetFrm("MepRevitMap.xml");
            exportFrmControl.TreeViewDataIni(mapSetFrm.m_PmBimRevitMap, treeViewMapnode);
            EventIni();
        }
        private void EventIni()
        {
            treeViewMapnode.AfterSelect += exportFrmControl.treeViewMapnode_MouseDoubleClick;
        }
        /// <summary>
        /// Returns false, leaving the grid and exportFloor unchanged, when the level dialog is
        /// cancelled or no level is chosen. Returns true after the grid has been refilled. The
        /// sender and e parameters are not read.
        /// </summary>
        public bool FamilyTypeMaping(object sender, EventArgs e)
        {
            Export_Floor newFloor = new Export_Floor(doc, commandData);
            newFloor.DataIni();
            LevelCheckFrm levelCheckForm = new LevelCheckFrm(newFloor.revitLevel.levelDataArr);
            if (levelCheckForm.ShowDialog() == DialogResult.OK)
            {
                if (levelCheckForm.Levels.Count > 0)
                {
                    newFloor.revitLevel.levelDataArr = levelCheckForm.Levels;
                    newFloor.revitLevel.LevelIni();
                    // exportFloor is replaced only after the user confirms at least one level, so
                    // a cancelled re-extraction keeps the earlier levels.
                    exportFloor = newFloor;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            // The grid is cleared only after the level check passes.
            this.treeGridExport.Rows.Clear();
            ProgressBarUtils.Instance.SetProgressPos("转化数据，请稍候...", false);


            // New collectors are created on each run and replace the earlier ones. Equipment rows
            // are added first and line rows after them, and each set is added only when its
            // DataIni returns true.
            equipmentExportContorl = new MepExportControl.BimMepEquipmentExportContorl(uiApp);
            mepLineEntity = new MepExportControl.MepExportEntity(uiApp);
            if (equipmentExportContorl.DataIni(exportFloor.revitLevel))
            {
                exportFrmControl.TreeGridViewDataAdd(equipmentExportContorl.equipmentFamilyDatas, mapSetFrm.m_PmBimRevitMap);
            }
            if (mepLineEntity.DataIni(exportFloor.revitLevel))
            {
                exportFrmControl.TreeGridViewDataAdd(mepLineEntity.LineFamilys, mapSetFrm.m_PmBimRevitMap);
            }
            ProgressBarUtils.Instance.CloseProgressInfo();
            return true;
        }


        private void treeGridExport_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var hitTextInfo = treeGridExport.HitTest(e.X, e.Y);
                // A left click hides the mapping tree view unless it lands on a cell in column
                // index 3.
                if (hitTextInfo.Type == DataGridViewHitTestType.Cell && hitTextInfo.ColumnIndex == 3)
                {
                    return;
                }
                treeViewMapnode.Visible = false;
            }
        }
        /// <summary>
        /// Walks two levels of the grid and sets IsExport to true on checked child rows that carry
        /// a Tag. It only sets the flag and never clears it for unchecked rows.
        /// </summary>
        private void CheckIsExportFamily()
        {
            foreach (TreeGridNode node in treeGridExport.Nodes._list)
            {
                foreach (TreeGridNode rowItem in node.Nodes)
                {
                    if (Convert.ToBoolean(rowItem.Cells[0].Value) == true && rowItem.Tag != null)
                    {
                        ((rowItem.Tag as FamilyData) as PmBaseData).IsExport = true;
                    }
                }
            }
        }
        private void btnExport_Click(object sender, EventArgs e)
        {

            // An empty grid means no extraction has filled it, so export stops before any file or
            // database is touched.
            if (treeGridExport.Rows.Count == 0)
            {
                TaskDialog.Show("Revit导出", "无转化数据，请确认已经转化！");
                return;
            }

            // The active document is read again because it may have changed since the form opened.
            doc = commandData.Application.ActiveUIDocument.Document;

            string savePath = "";
            try
            {
                SaveFileDialog diag = new SaveFileDialog();
                diag.Filter = "品茗BIM文件(*.pbim)|*.pbim";
                if (DialogResult.OK == diag.ShowDialog())
                {
                    savePath = diag.FileName;
                }
                else
                {
                    return;
                }
                string templatePath = System.IO.Path.Combine(this.path, "PMDataModel", "Aztest.pbim");
                // The template is copied over the chosen path, replacing any existing file, before
                // the database connects to it.
                System.IO.File.Copy(templatePath, savePath, true);
                // Export flags must be set before the component exports below read them.
                CheckIsExportFamily();
                CSDataSetExportInterface.DisConnectDataBase();
                // Any earlier connection is dropped first. ComIDAutoCreate runs only when
                // ConnectDataBase returns 0.
                int nRtn = CSDataSetExportInterface.ConnectDataBase(path, savePath);
                if (nRtn == 0)
                {
                    CSDataSetExportInterface.ComIDAutoCreate(0);
                }
                // The floor table is emptied before DoExportFloor writes into it.
                CSDataSetExportInterface.ClearTable("floor");
                ProgressBarUtils.Instance.SetProgressPos("正在导出楼层，请稍候...", false);
                

                string guid = DocumentGuidControl.GetGuid(doc);

                // When the document has no stored GUID, one is written inside a committed
                // transaction and the Revit document itself is then saved.
                if (string.IsNullOrEmpty(guid))
                {
                    using (Transaction transaction1 = new Transaction(doc, "添加扩展属性"))
                    {
                        transaction1.Start();
                        guid = DocumentGuidControl.SetGuid(doc);
                        transaction1.Commit();
                    }
                    doc.Save();
                }

                exportFloor.DoExportFloor(guid);
                // The EorrShowFrm counters are reset before the component exports start.
                FenleVio.EorrShowFrm.ExportCount = 0;
                FenleVio.EorrShowFrm.TotalCount = 0;
                ProgressBarUtils.Instance.SetProgressPos("正在导出轴网，请稍候...", false);
                var axisExport = new Export_Axis(doc);
                if (axisExport.DataIni())
                {
                    // Axes are exported against the same levels chosen during extraction.
                    axisExport.ExportAxis(exportFloor.revitLevel.levelDataArr);
                }
                ProgressBarUtils.Instance.SetProgressPos("正在导出点构件，请稍候...", false);
                equipmentExportContorl.DoMepExport();
                ProgressBarUtils.Instance.SetProgressPos("正在导出线构件，请稍候...", false);
                mepLineEntity.DoMepExport();
            }
            catch (Exception ex)
            {
                //推送数据至数据库
                CSDataSetExportInterface.SaveProject();
                //释放占用的资源
                CSDataSetExportInterface.DeleteConnectBIMTransaction();
                CSDataSetExportInterface.DeleteConnectTransaction();
                CSDataSetExportInterface.DisConnectDataBase();
                throw ex;
            }
            finally
            {
                // This runs whether the export succeeds or throws, so the database is saved and
                // disconnected before the optional exports use savePath.
                CSDataSetExportInterface.SaveProject();
                CSDataSetExportInterface.DeleteConnectBIMTransaction();
                CSDataSetExportInterface.DeleteConnectTransaction();
                CSDataSetExportInterface.DisConnectDataBase();
            }
            //释放占用的资源
            CSDataSetExportInterface.DeleteConnectBIMTransaction();
            CSDataSetExportInterface.DeleteConnectTransaction();

            #region 导出报表

            // Each optional export runs only when its check box is ticked, and only after the
            // database work above has finished.
            if (CheckBox3D.Checked)
            {
                FenleVio.ObjExport.SObjExport.RevitObjExport(savePath, exportFloor.revitLevel, uiApp);
            }
            if (this.ckboxExportMEP.Checked)
            {
                Qdde.ExportQdde(savePath, uiApp);
            }
            #endregion
            ProgressBarUtils.Instance.CloseProgressInfo();
            // Setting DialogResult ends the dialog when the form was shown with ShowDialog.
            DialogResult = DialogResult.OK;
        }
        private void treeGridExport_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click shows the mapping tree view, gives it focus and starts timer1.
            if (e.Button == MouseButtons.Right)
            {
                this.treeViewMapnode.Visible = true;
                this.treeViewMapnode.Focus();
                this.timer1.Enabled = true;
            }
        }

        private void btnReGet_Click(object sender, EventArgs e)
        {
            // The return value is ignored. A cancelled level choice just leaves the current grid
            // in place.
            FamilyTypeMaping(null, null);
        }

        private void btnGZK_Click(object sender, EventArgs e)
        {
            mapSetFrm.ShowDialog();
        }
    }
    /// <summary>
    /// Pairs a display text with a value string. ToString returns Text, so list controls show only
    /// the text.
    /// </summary>
    public class ComboxItem
    {
        string text;
        string values;
        public string Text { get => text; set => text = value; }
        public string Values { get => values; set => values = value; }
        public ComboxItem(string _Text, string _Values)
        {
            Text = _Text;
            Values = _Values;
        }
        public override string ToString()
        {
            return this.Text;
        }
    }

}
