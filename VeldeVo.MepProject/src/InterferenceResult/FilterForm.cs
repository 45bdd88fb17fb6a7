/*
 * Lets the user build a filter for the interference result report, either by picking names from a
 * list or by typing IDs, joined by an And/Or word, and hands the result to the parent form through
 * the static Catch class. The constructor restores the last saved state from
 * Catch.FilterFormCatch. The selection and key handlers grow the condition text. OK saves that
 * state, closes the form, then writes the split conditions to Catch.conditionData. Cancel closes
 * only, and the FormClosed handler leaves conditionData null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace VeldeVo.MepProject.InterferenceResult
{
    public partial class FilterForm : Form
    {
        /// <summary>
        /// IDs that typed entries are checked against in ID mode.
        /// </summary>
        private List<string> ids;
        /// <summary>
        /// Joining word, "Or" or "And", taken from the checked radio button's Text.
        /// </summary>
        private string condition = "Or";
        private string searchType = "名称";
        private ResultReportForm baseForm;
        /// <summary>
        /// 初始化窗体
        /// </summary>
        /// <param name="data">名称集合</param>
        /// <param name="form"></param>
        /// <param name="ids"></param>
        public FilterForm(List<string> data, ResultReportForm form, List<string> ids)
        {
            this.baseForm = form;
            this.ids = ids;
            InitializeComponent();
            this.DataIni(data);
            // Restores the saved state only after OK has been pressed at least once, since only
            // btn_ok_Click sets searchType.
            if (Catch.FilterFormCatch.searchType != null)
            {
                this.searchType = Catch.FilterFormCatch.searchType;
                if (this.searchType == "名称")     //加载之前储存的类型（Id查找或名称查找）
                {
                    this.rb_searchName.Checked = true;
                    this.listView_condition.Enabled = true;
                }
                else
                {
                    // Checking this button raises rb_seachID_CheckedChanged, which clears the text
                    // box and sets searchType to "ID".
                    this.rb_seachID.Checked = true;
                    this.listView_condition.Enabled = false;
                }

                this.condition = Catch.FilterFormCatch.condition;
                if (this.condition == "Or")         //加载之前选择的逻辑关系
                    this.rbtn_or.Checked = true;
                else
                    this.rbtn_and.Checked = true;

                // The text is restored last because the radio changes above can clear the box.
                this.txt_condition.Text = Catch.FilterFormCatch.richTextBox;
            }
        }
        /// <summary>
        /// 初始化筛选列表
        /// </summary>
        private void DataIni(List<string> data)
        {
            foreach (string d in data)
                this.listView_condition.Items.Add(d);
        }
        /// <summary>
        /// 选择逻辑关系
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The cast assumes every control in gpb_condition is a RadioButton. The loop keeps the
            // Text of the checked one.
            foreach (RadioButton a in this.gpb_condition.Controls)
            {
                if (a.Checked)
                    condition = a.Text; //选择后保存
            }

        }
        /// <summary>
        /// 清空条件
        /// </summary>
        private void btn_clear_Click(object sender, EventArgs e)
        {
            this.txt_condition.Text = null;
        }
        /// <summary>
        /// 窗体取消
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
        }
        /// <summary>
        /// 选择列表中的Item加入筛选条件中。
        /// </summary>
        private void listView_condition_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.txt_condition.Text))
            {
                // The Contains test is a substring match, so an item is skipped if its name
                // already appears anywhere in the text.
                if (listView_condition.FocusedItem != null && !this.txt_condition.Text.Contains(this.listView_condition.FocusedItem.Text.ToString()))
                    this.txt_condition.Text = listView_condition.FocusedItem.Text.ToString();
            }
            else
            {
                if (listView_condition.FocusedItem != null && !this.txt_condition.Text.Contains(this.listView_condition.FocusedItem.Text.ToString()))
                {
                    // Adds the joining word on its own line before the new item. For example, with
                    // "Pipe" present and "Duct" selected, the text becomes "Pipe Or\nDuct".
                    txtAppend(Color.Blue, condition);             //逻辑关系变色
                    this.txt_condition.Text = this.txt_condition.Text + this.listView_condition.FocusedItem.Text.ToString();
                }
            }

        }

        private void txtAppend(Color color, string text)
        {
            // Selection colour is set between appends so that only the joining word is written in
            // the given colour.
            txt_condition.AppendText(" ");
            txt_condition.SelectionColor = color;
            txt_condition.AppendText(text);
            txt_condition.AppendText("\n");
        }


        /// <summary>
        /// 保存筛选条件
        /// </summary>

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Catch.FilterFormCatch.searchType = this.searchType;
            Catch.FilterFormCatch.condition = this.condition;
            Catch.FilterFormCatch.richTextBox = this.txt_condition.Text;

            Catch.SearchType = this.searchType;

            // Splits only on the literal "Or". For example, "Pipe Or\nDuct" gives "Pipe " and
            // "\nDuct", which are trimmed to "Pipe" and "Duct". With "And" the whole text stays
            // one entry.
            List<string> conditions = this.txt_condition.Text.Split(new string[] { "Or" }, StringSplitOptions.None).ToList();
            Close();
            Dispose();
            // Set after Close, whose FormClosed handler clears the conditions.
            Catch.conditionData = conditions.Select(x => x.Trim()).ToList(); ;
            // Re-enables the parent form, which is enabled again here after FormClosed has already
            // done so once.
            this.baseForm.Activate();
            this.baseForm.Enabled = true;
        }
        /// <summary>
        /// 判断输入的id是否存在，存在输入加逻辑条件，不存在则删除并提示不存在。
        /// </summary>
        private void txt_condition_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // The caret line after Enter is used to find the line above it, which is treated
                // as the ID just typed.
                int rowIndex = this.txt_condition.GetLineFromCharIndex(this.txt_condition.SelectionStart);
                // Enter on the first line has no line above it, so nothing happens.
                if (rowIndex - 1 > -1)
                {
                    //判断输入的id是否存在
                    if (this.ids.Where(x => x == this.txt_condition.Lines[rowIndex - 1].ToString().Trim()).ToList().Count == 0)
                    {
                        PMMessageBox.ShowInfomation(this, "不存在该Id");
                        // Splitting on '\n' lines up with Lines indexes because RichTextBox text
                        // uses '\n' as its line break.
                        List<string> txt = this.txt_condition.Text.Split('\n').ToList();
                        txt[rowIndex - 1] = "";

                        int i = 0;
                        // Removes empty lines but stops before the last entry, so a trailing empty
                        // line stays for the next input.
                        while (i < txt.Count - 1)
                        {
                            if (txt[i] == "")
                                txt.Remove(txt[i]);
                            else
                                i++;
                        }
                        this.txt_condition.Lines = txt.ToArray();
                        this.txt_condition.SelectionStart = this.txt_condition.GetFirstCharIndexFromLine(rowIndex - 1);
                    }
                    else
                    {
                        List<string> txt = this.txt_condition.Text.Split('\n').ToList();
                        // A known ID gets the joining word appended, for example "123" becomes
                        // "123 Or ".
                        txt[rowIndex - 1] = this.txt_condition.Lines[rowIndex - 1].ToString() + " " + this.condition + " ";
                        int i = 0;
                        while (i < txt.Count - 1)
                        {
                            if (txt[i] == "")
                                txt.Remove(txt[i]);
                            else
                                i++;
                        }
                        this.txt_condition.Lines = txt.ToArray();
                        this.txt_condition.SelectionStart = this.txt_condition.GetFirstCharIndexFromLine(rowIndex);
                    }

                }
            }
        }

        /// <summary>
        /// rb_seachID_CheckedChanged also fires when that button is unchecked, so leaving ID mode
        /// clears the text too.
        /// </summary>
        private void rb_searchName_Click(object sender, EventArgs e)
        {
            this.txt_condition.Clear();
            this.listView_condition.Enabled = true;
            this.label2.Visible = false;
            this.searchType = "名称";
        }

        private void rb_seachID_CheckedChanged(object sender, EventArgs e)
        {
            this.txt_condition.Clear();
            this.txt_condition.Focus();
            this.listView_condition.Enabled = false;
            this.label2.Visible = true;
            this.searchType = "ID";
        }

        private void FilterForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.baseForm.Enabled = true;
            // Cancelling or closing the window leaves conditionData null. OK sets it after this
            // runs.
            Catch.conditionData = null;
        }
    }
}
