namespace ProjectAutoScore
{
    partial class Form_Monitor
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "Form_Monitor";
            this.Text = "Form_Monitor";
            this.Shown += new System.EventHandler(this.Form_Monitor_Shown);
            this.ResumeLayout(false);
        }
    }
}
