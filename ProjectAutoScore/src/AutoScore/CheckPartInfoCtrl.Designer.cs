namespace ProjectAutoScore.AutoScore
{
    partial class CheckPartInfoCtrl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.typeNameLabel = new System.Windows.Forms.Label();
            this.typeCountLabel = new System.Windows.Forms.Label();
            this.typeAreaLabel = new System.Windows.Forms.Label();
            this.typeVolumeLabel = new System.Windows.Forms.Label();
            this.button_Sub = new System.Windows.Forms.Button();
            this.button_Add = new System.Windows.Forms.Button();
            this.typeScoreEdit = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // typeNameLabel
            // 
            this.typeNameLabel.AutoSize = true;
            this.typeNameLabel.Location = new System.Drawing.Point(22, 13);
            this.typeNameLabel.Name = "typeNameLabel";
            this.typeNameLabel.Size = new System.Drawing.Size(17, 12);
            this.typeNameLabel.TabIndex = 0;
            this.typeNameLabel.Text = "柱";
            // 
            // typeCountLabel
            // 
            this.typeCountLabel.AutoSize = true;
            this.typeCountLabel.Location = new System.Drawing.Point(110, 14);
            this.typeCountLabel.Name = "typeCountLabel";
            this.typeCountLabel.Size = new System.Drawing.Size(11, 12);
            this.typeCountLabel.TabIndex = 1;
            this.typeCountLabel.Text = "4";
            // 
            // typeAreaLabel
            // 
            this.typeAreaLabel.AutoSize = true;
            this.typeAreaLabel.Location = new System.Drawing.Point(175, 14);
            this.typeAreaLabel.Name = "typeAreaLabel";
            this.typeAreaLabel.Size = new System.Drawing.Size(41, 12);
            this.typeAreaLabel.TabIndex = 2;
            this.typeAreaLabel.Text = "1600m2";
            // 
            // typeVolumeLabel
            // 
            this.typeVolumeLabel.AutoSize = true;
            this.typeVolumeLabel.Location = new System.Drawing.Point(298, 13);
            this.typeVolumeLabel.Name = "typeVolumeLabel";
            this.typeVolumeLabel.Size = new System.Drawing.Size(41, 12);
            this.typeVolumeLabel.TabIndex = 3;
            this.typeVolumeLabel.Text = "1600m3";
            // 
            // button_Sub
            // 
            this.button_Sub.Location = new System.Drawing.Point(417, 10);
            this.button_Sub.Name = "button_Sub";
            this.button_Sub.Size = new System.Drawing.Size(25, 21);
            this.button_Sub.TabIndex = 4;
            this.button_Sub.Text = "-";
            this.button_Sub.UseVisualStyleBackColor = true;
            this.button_Sub.Click += new System.EventHandler(this.button_Sub_Click);
            // 
            // button_Add
            // 
            this.button_Add.Location = new System.Drawing.Point(498, 10);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(22, 21);
            this.button_Add.TabIndex = 5;
            this.button_Add.Text = "+";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // typeScoreEdit
            // 
            this.typeScoreEdit.Location = new System.Drawing.Point(438, 10);
            this.typeScoreEdit.Name = "typeScoreEdit";
            this.typeScoreEdit.Size = new System.Drawing.Size(61, 21);
            this.typeScoreEdit.TabIndex = 6;
            this.typeScoreEdit.TextChanged += new System.EventHandler(this.typeScoreEdit_TextChanged);
            this.typeScoreEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.typeScoreEdit_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(526, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "%";
            // 
            // CheckPartInfoCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.typeScoreEdit);
            this.Controls.Add(this.button_Add);
            this.Controls.Add(this.button_Sub);
            this.Controls.Add(this.typeVolumeLabel);
            this.Controls.Add(this.typeAreaLabel);
            this.Controls.Add(this.typeCountLabel);
            this.Controls.Add(this.typeNameLabel);
            this.Name = "CheckPartInfoCtrl";
            this.Size = new System.Drawing.Size(550, 39);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label typeNameLabel;
        private System.Windows.Forms.Label typeCountLabel;
        private System.Windows.Forms.Label typeAreaLabel;
        private System.Windows.Forms.Label typeVolumeLabel;
        private System.Windows.Forms.Button button_Sub;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.TextBox typeScoreEdit;
        private System.Windows.Forms.Label label1;
    }
}
