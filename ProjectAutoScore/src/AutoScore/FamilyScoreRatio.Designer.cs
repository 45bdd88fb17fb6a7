namespace ProjectAutoScore.AutoScore
{
    partial class FamilyScoreRatio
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label15 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label_Note = new System.Windows.Forms.Label();
            this.rfaCheckPartInfoCtrl_Area = new ProjectAutoScore.AutoScore.RfaCheckPartInfoCtrl();
            this.rfaCheckPartInfoCtrl_Volume = new ProjectAutoScore.AutoScore.RfaCheckPartInfoCtrl();
            this.rfaCheckPartInfoCtrl_Mat = new ProjectAutoScore.AutoScore.RfaCheckPartInfoCtrl();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(38, 24);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(37, 15);
            this.label15.TabIndex = 14;
            this.label15.Text = "类型";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(277, 20);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(112, 15);
            this.label17.TabIndex = 16;
            this.label17.Text = "类型占总分比例";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(370, 209);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(94, 29);
            this.button1.TabIndex = 24;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox3.Size = new System.Drawing.Size(445, 49);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(135, 22);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 15);
            this.label1.TabIndex = 17;
            this.label1.Text = "数量值";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rfaCheckPartInfoCtrl_Area);
            this.groupBox1.Controls.Add(this.rfaCheckPartInfoCtrl_Volume);
            this.groupBox1.Controls.Add(this.rfaCheckPartInfoCtrl_Mat);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Location = new System.Drawing.Point(16, 4);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(448, 177);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            // 
            // label_Note
            // 
            this.label_Note.AutoSize = true;
            this.label_Note.Location = new System.Drawing.Point(12, 193);
            this.label_Note.Name = "label_Note";
            this.label_Note.Size = new System.Drawing.Size(345, 45);
            this.label_Note.TabIndex = 33;
            this.label_Note.Text = "注：自动评分设置的参数将应用于工程模型判分，\r\n 系统将按照上述参数进行自动评分如无特殊要求，\r\n 请谨慎操作";
            // 
            // rfaCheckPartInfoCtrl_Area
            // 
            this.rfaCheckPartInfoCtrl_Area.Location = new System.Drawing.Point(8, 130);
            this.rfaCheckPartInfoCtrl_Area.Margin = new System.Windows.Forms.Padding(5);
            this.rfaCheckPartInfoCtrl_Area.Name = "rfaCheckPartInfoCtrl_Area";
            this.rfaCheckPartInfoCtrl_Area.Size = new System.Drawing.Size(421, 34);
            this.rfaCheckPartInfoCtrl_Area.TabIndex = 28;
            // 
            // rfaCheckPartInfoCtrl_Volume
            // 
            this.rfaCheckPartInfoCtrl_Volume.Location = new System.Drawing.Point(8, 93);
            this.rfaCheckPartInfoCtrl_Volume.Margin = new System.Windows.Forms.Padding(5);
            this.rfaCheckPartInfoCtrl_Volume.Name = "rfaCheckPartInfoCtrl_Volume";
            this.rfaCheckPartInfoCtrl_Volume.Size = new System.Drawing.Size(421, 34);
            this.rfaCheckPartInfoCtrl_Volume.TabIndex = 27;
            // 
            // rfaCheckPartInfoCtrl_Mat
            // 
            this.rfaCheckPartInfoCtrl_Mat.Location = new System.Drawing.Point(8, 56);
            this.rfaCheckPartInfoCtrl_Mat.Margin = new System.Windows.Forms.Padding(5);
            this.rfaCheckPartInfoCtrl_Mat.Name = "rfaCheckPartInfoCtrl_Mat";
            this.rfaCheckPartInfoCtrl_Mat.Size = new System.Drawing.Size(421, 34);
            this.rfaCheckPartInfoCtrl_Mat.TabIndex = 26;
            // 
            // FamilyScoreRatio
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(476, 246);
            this.Controls.Add(this.label_Note);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FamilyScoreRatio";
            this.ShowIcon = false;
            this.Text = "类型占分比例设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FamilyScoreRatio_FormClosing);
            this.Load += new System.EventHandler(this.GjScoreRatio_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private RfaCheckPartInfoCtrl rfaCheckPartInfoCtrl_Area;
        private RfaCheckPartInfoCtrl rfaCheckPartInfoCtrl_Volume;
        private RfaCheckPartInfoCtrl rfaCheckPartInfoCtrl_Mat;
        private System.Windows.Forms.Label label_Note;
    }
}
