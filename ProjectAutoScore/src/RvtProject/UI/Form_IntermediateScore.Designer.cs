namespace ProjectAutoScore.RvtProject.UI
{
    partial class Form_IntermediateScore
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox1;
        private AutoScore.RfaCheckPartInfoCtrl rfaCheckPartInfoCtrl_Steelbar;
        private AutoScore.RfaCheckPartInfoCtrl rfaCheckPartInfoCtrl_Struct;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button button_OK;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.rfaCheckPartInfoCtrl_Steelbar = new ProjectAutoScore.AutoScore.RfaCheckPartInfoCtrl();
            this.rfaCheckPartInfoCtrl_Struct = new ProjectAutoScore.AutoScore.RfaCheckPartInfoCtrl();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(35, 33);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(29, 12);
            this.label15.TabIndex = 26;
            this.label15.Text = "类型";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rfaCheckPartInfoCtrl_Steelbar);
            this.groupBox1.Controls.Add(this.rfaCheckPartInfoCtrl_Struct);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(448, 138);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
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
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = "数量值";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(277, 20);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(89, 12);
            this.label17.TabIndex = 16;
            this.label17.Text = "类型占总分比例";
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(383, 158);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(78, 26);
            this.button_OK.TabIndex = 28;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // rfaCheckPartInfoCtrl_Steelbar
            // 
            this.rfaCheckPartInfoCtrl_Steelbar.Location = new System.Drawing.Point(8, 93);
            this.rfaCheckPartInfoCtrl_Steelbar.Margin = new System.Windows.Forms.Padding(5);
            this.rfaCheckPartInfoCtrl_Steelbar.Name = "rfaCheckPartInfoCtrl_Steelbar";
            this.rfaCheckPartInfoCtrl_Steelbar.Size = new System.Drawing.Size(421, 34);
            this.rfaCheckPartInfoCtrl_Steelbar.TabIndex = 27;
            // 
            // rfaCheckPartInfoCtrl_Struct
            // 
            this.rfaCheckPartInfoCtrl_Struct.Location = new System.Drawing.Point(8, 56);
            this.rfaCheckPartInfoCtrl_Struct.Margin = new System.Windows.Forms.Padding(5);
            this.rfaCheckPartInfoCtrl_Struct.Name = "rfaCheckPartInfoCtrl_Struct";
            this.rfaCheckPartInfoCtrl_Struct.Size = new System.Drawing.Size(421, 34);
            this.rfaCheckPartInfoCtrl_Struct.TabIndex = 26;
            // 
            // Form_IntermediateScore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 191);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form_IntermediateScore";
            this.Text = "类型占分比例设置";
            this.Load += new System.EventHandler(this.Form_IntermediateScore_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
