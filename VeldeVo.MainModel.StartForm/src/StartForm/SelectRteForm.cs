/*
 * Dialog that lets the user pick a Revit project template (.rte) for the version in
 * CurRevitVersion and returns its path in TemplateFile. On load it fills the combo box from the
 * templates listed for that version and preselects a HiBIM entry when one exists; browsing can add
 * further files. Callers set CurRevitVersion before showing the form and read TemplateFile only
 * after DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using VeldeVo.MainModel.StartUI;

namespace VeldeVo.MainModel.StartForm
{
    public partial class SelectRteForm : Form
    {
        // 文件样板族放置的位置
        string _strFamilyTemplatePath;
        /// <summary>
        /// Filled in SelectRteForm_Load; the combo box holds these same RetFileData objects, whose
        /// ToString supplies the displayed name.
        /// </summary>
        List<RetFileData> _retDatas;

        public SelectRteForm()
        {
            InitializeComponent();
        }

        private void buttonSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.FileName = "";
            open.Title = "选择样板";
            open.Filter = "样板文件(*.rte)|*.rte";
            if (!string.IsNullOrEmpty(_strFamilyTemplatePath))
            {
                open.InitialDirectory = _strFamilyTemplatePath;
            }

            if (open.ShowDialog() == DialogResult.OK)
            {
                string strPath = open.FileName;
                int nVersion = 2016;
                // The version starts at 2016; when the check succeeds, the reported version is
                // compared with CurRevitVersion, e.g. a 2019 template is refused under Revit 2018.
                if (RvtFileVersion.CheckRteFileVersion(strPath, ref nVersion))
                {
                    // 判断版本
                    if (nVersion <= CurRevitVersion)
                    {
                        RetFileData data = RteFileUtil.GetTempletData(strPath);
                        int nIndex = comboBoxRteFile.Items.Add(data);
                        comboBoxRteFile.SelectedIndex = nIndex;
                    }
                    else
                    {
                        MessageBox.Show(string.Format("模板文件版本太高，请使用高版本({0}或以上)的Revit！", nVersion));
                    }
                    return;
                }
                // 另外一种情况
                comboBoxRteFile.Items.Add(strPath);
            }
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (comboBoxRteFile.SelectedItem == null) {
                buttonCancel_Click(sender, e);
                return;
            }

            if (comboBoxRteFile.SelectedItem != null)
            {
                RetFileData selData = comboBoxRteFile.SelectedItem as RetFileData;
                TemplateFile = selData != null ? selData.FullFileName : comboBoxRteFile.SelectedItem.ToString();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public int CurRevitVersion
        { get; set; }

        //
        // 返回样板
        //
        public string TemplateFile
        { get; set; }

        private void SelectRteForm_Load(object sender, EventArgs e)
        {
            _strFamilyTemplatePath = string.Empty;

            // 获取样板列表
            _retDatas = RteFileUtil.GetRevitTempletSet(CurRevitVersion.ToString(), ref _strFamilyTemplatePath);

            int nIndex;
            foreach (RetFileData data in _retDatas)
            {
                nIndex = comboBoxRteFile.Items.Add(data);
                // The last entry whose name contains HiBIM stays selected, since each match
                // overwrites the selection.
                if ( data.Name.Contains("HiBIM")) {
                    comboBoxRteFile.SelectedIndex = nIndex;
                }
            }

            if (comboBoxRteFile.SelectedIndex >= 0) { return; }

            if (comboBoxRteFile.Items.Count > 0) {
                comboBoxRteFile.SelectedIndex = 0;
            }
        }
    }
}
