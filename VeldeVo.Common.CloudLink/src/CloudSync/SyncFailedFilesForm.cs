using System.Collections.Generic;
using System.Windows.Forms;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;

namespace VeldeVo.Common.CloudLink.CloudSync
{
    /// <summary>
    /// 列出同步失败的文件及原因
    /// </summary>
    public class SyncFailedFilesForm : Form
    {
        public SyncFailedFilesForm(List<SyncFileOperateResultModel> syncFailedList)
        {
            Text = "同步失败的文件";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(520, 300);
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("文件", 260);
            list.Columns.Add("操作", 60);
            list.Columns.Add("原因", 180);
            foreach (SyncFileOperateResultModel item in syncFailedList)
                list.Items.Add(new ListViewItem(new[] { item.FileName, item.IsUpload ? "上传" : "下载", CloudCommonFun.OperateResultDescription(item.OperateResult) }));
            Controls.Add(list);
        }
    }
}
