namespace CyreFen.Forms
{
    partial class ImportModelSelectForm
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
            this.rb_ImportTJ = new System.Windows.Forms.RadioButton();
            this.rb_ImportAZ = new System.Windows.Forms.RadioButton();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rb_ImportTJ
            // 
            this.rb_ImportTJ.AutoSize = true;
            this.rb_ImportTJ.Checked = true;
            this.rb_ImportTJ.Location = new System.Drawing.Point(12, 12);
            this.rb_ImportTJ.Name = "rb_ImportTJ";
            this.rb_ImportTJ.Size = new System.Drawing.Size(119, 16);
            this.rb_ImportTJ.TabIndex = 0;
            this.rb_ImportTJ.TabStop = true;
            this.rb_ImportTJ.Text = "导入“土建模型”";
            this.rb_ImportTJ.UseVisualStyleBackColor = true;
            this.rb_ImportTJ.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChange);
            // 
            // rb_ImportAZ
            // 
            this.rb_ImportAZ.AutoSize = true;
            this.rb_ImportAZ.Location = new System.Drawing.Point(137, 12);
            this.rb_ImportAZ.Name = "rb_ImportAZ";
            this.rb_ImportAZ.Size = new System.Drawing.Size(119, 16);
            this.rb_ImportAZ.TabIndex = 0;
            this.rb_ImportAZ.Text = "导入“安装模型”";
            this.rb_ImportAZ.UseVisualStyleBackColor = true;
            this.rb_ImportAZ.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChange);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(26, 38);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "确定";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancle
            // 
            this.btn_Cancle.Location = new System.Drawing.Point(156, 38);
            this.btn_Cancle.Name = "btn_Cancle";
            this.btn_Cancle.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancle.TabIndex = 1;
            this.btn_Cancle.Text = "取消";
            this.btn_Cancle.UseVisualStyleBackColor = true;
            this.btn_Cancle.Click += new System.EventHandler(this.btn_Cancle_Click);
            // 
            // ImportModelSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(262, 73);
            this.Controls.Add(this.btn_Cancle);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.rb_ImportAZ);
            this.Controls.Add(this.rb_ImportTJ);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportModelSelectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "复用选项";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImportModelSelectForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rb_ImportTJ;
        private System.Windows.Forms.RadioButton rb_ImportAZ;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancle;
    }
}
