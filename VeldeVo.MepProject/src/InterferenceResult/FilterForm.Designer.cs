namespace VeldeVo.MepProject.InterferenceResult
{
    partial class FilterForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btn_clear = new System.Windows.Forms.Button();
            this.listView_condition = new System.Windows.Forms.ListView();
            this.gpb_condition = new System.Windows.Forms.GroupBox();
            this.rbtn_or = new System.Windows.Forms.RadioButton();
            this.rbtn_and = new System.Windows.Forms.RadioButton();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.txt_condition = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb_seachID = new System.Windows.Forms.RadioButton();
            this.rb_searchName = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.gpb_condition.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "条件：";
            // 
            // btn_clear
            // 
            this.btn_clear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_clear.Location = new System.Drawing.Point(15, 462);
            this.btn_clear.Name = "btn_clear";
            this.btn_clear.Size = new System.Drawing.Size(74, 23);
            this.btn_clear.TabIndex = 2;
            this.btn_clear.Text = "清除条件";
            this.btn_clear.UseVisualStyleBackColor = true;
            this.btn_clear.Click += new System.EventHandler(this.btn_clear_Click);
            // 
            // listView_condition
            // 
            this.listView_condition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_condition.GridLines = true;
            this.listView_condition.Location = new System.Drawing.Point(15, 205);
            this.listView_condition.MultiSelect = false;
            this.listView_condition.Name = "listView_condition";
            this.listView_condition.Size = new System.Drawing.Size(227, 251);
            this.listView_condition.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView_condition.TabIndex = 3;
            this.listView_condition.UseCompatibleStateImageBehavior = false;
            this.listView_condition.View = System.Windows.Forms.View.List;
            this.listView_condition.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView_condition_ItemSelectionChanged);
            // 
            // gpb_condition
            // 
            this.gpb_condition.Controls.Add(this.rbtn_or);
            this.gpb_condition.Controls.Add(this.rbtn_and);
            this.gpb_condition.Location = new System.Drawing.Point(15, 34);
            this.gpb_condition.Name = "gpb_condition";
            this.gpb_condition.Size = new System.Drawing.Size(102, 49);
            this.gpb_condition.TabIndex = 4;
            this.gpb_condition.TabStop = false;
            this.gpb_condition.Text = "逻辑条件";
            // 
            // rbtn_or
            // 
            this.rbtn_or.AutoSize = true;
            this.rbtn_or.Checked = true;
            this.rbtn_or.Location = new System.Drawing.Point(58, 21);
            this.rbtn_or.Name = "rbtn_or";
            this.rbtn_or.Size = new System.Drawing.Size(35, 16);
            this.rbtn_or.TabIndex = 1;
            this.rbtn_or.TabStop = true;
            this.rbtn_or.Text = "Or";
            this.rbtn_or.UseVisualStyleBackColor = true;
            this.rbtn_or.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // rbtn_and
            // 
            this.rbtn_and.AutoSize = true;
            this.rbtn_and.Location = new System.Drawing.Point(9, 21);
            this.rbtn_and.Name = "rbtn_and";
            this.rbtn_and.Size = new System.Drawing.Size(41, 16);
            this.rbtn_and.TabIndex = 0;
            this.rbtn_and.TabStop = true;
            this.rbtn_and.Text = "And";
            this.rbtn_and.UseVisualStyleBackColor = true;
            this.rbtn_and.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // btn_ok
            // 
            this.btn_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ok.Location = new System.Drawing.Point(118, 462);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(51, 23);
            this.btn_ok.TabIndex = 5;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_cancel.Location = new System.Drawing.Point(191, 462);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(51, 23);
            this.btn_cancel.TabIndex = 5;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // txt_condition
            // 
            this.txt_condition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_condition.Location = new System.Drawing.Point(15, 89);
            this.txt_condition.Name = "txt_condition";
            this.txt_condition.Size = new System.Drawing.Size(227, 110);
            this.txt_condition.TabIndex = 6;
            this.txt_condition.Text = "";
            this.txt_condition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_condition_KeyPress);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb_seachID);
            this.groupBox1.Controls.Add(this.rb_searchName);
            this.groupBox1.Location = new System.Drawing.Point(123, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(119, 49);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "搜索条件";
            // 
            // rb_seachID
            // 
            this.rb_seachID.AutoSize = true;
            this.rb_seachID.Location = new System.Drawing.Point(68, 19);
            this.rb_seachID.Name = "rb_seachID";
            this.rb_seachID.Size = new System.Drawing.Size(35, 16);
            this.rb_seachID.TabIndex = 1;
            this.rb_seachID.Text = "ID";
            this.rb_seachID.UseVisualStyleBackColor = true;
            this.rb_seachID.CheckedChanged += new System.EventHandler(this.rb_seachID_CheckedChanged);
            // 
            // rb_searchName
            // 
            this.rb_searchName.AutoSize = true;
            this.rb_searchName.Checked = true;
            this.rb_searchName.Location = new System.Drawing.Point(15, 19);
            this.rb_searchName.Name = "rb_searchName";
            this.rb_searchName.Size = new System.Drawing.Size(47, 16);
            this.rb_searchName.TabIndex = 0;
            this.rb_searchName.TabStop = true;
            this.rb_searchName.Text = "名称";
            this.rb_searchName.UseVisualStyleBackColor = true;
            this.rb_searchName.Click += new System.EventHandler(this.rb_searchName_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(45, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(197, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "每输入一个ID，请按“回车键”分隔";
            this.label2.Visible = false;
            // 
            // FilterForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(254, 492);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txt_condition);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.gpb_condition);
            this.Controls.Add(this.listView_condition);
            this.Controls.Add(this.btn_clear);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "筛选条件";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FilterForm_FormClosed);
            this.gpb_condition.ResumeLayout(false);
            this.gpb_condition.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_clear;
        private System.Windows.Forms.ListView listView_condition;
        private System.Windows.Forms.GroupBox gpb_condition;
        private System.Windows.Forms.RadioButton rbtn_or;
        private System.Windows.Forms.RadioButton rbtn_and;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.RichTextBox txt_condition;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rb_seachID;
        private System.Windows.Forms.RadioButton rb_searchName;
        private System.Windows.Forms.Label label2;
    }
}
