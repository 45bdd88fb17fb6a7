namespace ProjectAutoScore.AutoScore
{
    partial class RfaCheckPartInfoCtrl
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
            this.typeScoreEdit = new System.Windows.Forms.TextBox();
            this.button_Add = new System.Windows.Forms.Button();
            this.button_Sub = new System.Windows.Forms.Button();
            this.typeValueLabel = new System.Windows.Forms.Label();
            this.typeNameLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(396, 11);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "%";
            // 
            // typeScoreEdit
            // 
            this.typeScoreEdit.Location = new System.Drawing.Point(279, 6);
            this.typeScoreEdit.Margin = new System.Windows.Forms.Padding(4);
            this.typeScoreEdit.Name = "typeScoreEdit";
            this.typeScoreEdit.Size = new System.Drawing.Size(80, 21);
            this.typeScoreEdit.TabIndex = 14;
            this.typeScoreEdit.TextChanged += new System.EventHandler(this.typeScoreEdit_TextChanged);
            this.typeScoreEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.typeScoreEdit_KeyPress);
            // 
            // button_Add
            // 
            this.button_Add.Location = new System.Drawing.Point(359, 6);
            this.button_Add.Margin = new System.Windows.Forms.Padding(4);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(22, 21);
            this.button_Add.TabIndex = 13;
            this.button_Add.Text = "+";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // button_Sub
            // 
            this.button_Sub.Location = new System.Drawing.Point(257, 6);
            this.button_Sub.Margin = new System.Windows.Forms.Padding(4);
            this.button_Sub.Name = "button_Sub";
            this.button_Sub.Size = new System.Drawing.Size(22, 21);
            this.button_Sub.TabIndex = 12;
            this.button_Sub.Text = "-";
            this.button_Sub.UseVisualStyleBackColor = true;
            this.button_Sub.Click += new System.EventHandler(this.button_Sub_Click);
            // 
            // typeValueLabel
            // 
            this.typeValueLabel.AutoSize = true;
            this.typeValueLabel.Location = new System.Drawing.Point(137, 12);
            this.typeValueLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.typeValueLabel.Name = "typeValueLabel";
            this.typeValueLabel.Size = new System.Drawing.Size(11, 12);
            this.typeValueLabel.TabIndex = 9;
            this.typeValueLabel.Text = "4";
            // 
            // typeNameLabel
            // 
            this.typeNameLabel.AutoSize = true;
            this.typeNameLabel.Location = new System.Drawing.Point(20, 11);
            this.typeNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.typeNameLabel.Name = "typeNameLabel";
            this.typeNameLabel.Size = new System.Drawing.Size(17, 12);
            this.typeNameLabel.TabIndex = 8;
            this.typeNameLabel.Text = "柱";
            // 
            // RfaCheckPartInfoCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.typeScoreEdit);
            this.Controls.Add(this.button_Add);
            this.Controls.Add(this.button_Sub);
            this.Controls.Add(this.typeValueLabel);
            this.Controls.Add(this.typeNameLabel);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "RfaCheckPartInfoCtrl";
            this.Size = new System.Drawing.Size(432, 37);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox typeScoreEdit;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.Button button_Sub;
        private System.Windows.Forms.Label typeValueLabel;
        private System.Windows.Forms.Label typeNameLabel;
    }
}
