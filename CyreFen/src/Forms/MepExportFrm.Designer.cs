namespace CyreFen.Forms
{
    partial class MepExportFrm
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MepExportFrm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnGZK = new System.Windows.Forms.Button();
            this.btnReGet = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.treeGridExport = new VeldeVo.Common.Controls.DataGridTreeView.TreeGridView();
            this.RowCheck = new VeldeVo.Common.Controls.DataGridTreeView.TreeCheckBoxGridColumn();
            this.RevitGj = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CADGj = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.treeViewMapnode = new System.Windows.Forms.TreeView();
            this.CheckBox3D = new System.Windows.Forms.CheckBox();
            this.ckboxExportMEP = new System.Windows.Forms.CheckBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeGridExport)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnGZK);
            this.panel1.Controls.Add(this.btnReGet);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(412, 43);
            this.panel1.TabIndex = 0;
            // 
            // btnGZK
            // 
            this.btnGZK.Location = new System.Drawing.Point(105, 10);
            this.btnGZK.Name = "btnGZK";
            this.btnGZK.Size = new System.Drawing.Size(75, 23);
            this.btnGZK.TabIndex = 1;
            this.btnGZK.Text = "规则库";
            this.btnGZK.UseVisualStyleBackColor = true;
            this.btnGZK.Click += new System.EventHandler(this.btnGZK_Click);
            // 
            // btnReGet
            // 
            this.btnReGet.Location = new System.Drawing.Point(12, 10);
            this.btnReGet.Name = "btnReGet";
            this.btnReGet.Size = new System.Drawing.Size(75, 23);
            this.btnReGet.TabIndex = 0;
            this.btnReGet.Text = "重新提取";
            this.btnReGet.UseVisualStyleBackColor = true;
            this.btnReGet.Click += new System.EventHandler(this.btnReGet_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.treeGridExport);
            this.panel2.Controls.Add(this.treeViewMapnode);
            this.panel2.Controls.Add(this.CheckBox3D);
            this.panel2.Controls.Add(this.ckboxExportMEP);
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(412, 487);
            this.panel2.TabIndex = 1;
            // 
            // treeGridExport
            // 
            this.treeGridExport.AllowUserToAddRows = false;
            this.treeGridExport.AllowUserToDeleteRows = false;
            this.treeGridExport.AllowUserToResizeColumns = false;
            this.treeGridExport.AllowUserToResizeRows = false;
            this.treeGridExport.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.treeGridExport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RowCheck,
            this.RevitGj,
            this.CADGj});
            this.treeGridExport.ImageList = null;
            this.treeGridExport.Location = new System.Drawing.Point(5, 49);
            this.treeGridExport.Name = "treeGridExport";
            this.treeGridExport.RowHeadersVisible = false;
            this.treeGridExport.Size = new System.Drawing.Size(402, 386);
            this.treeGridExport.TabIndex = 2;
            this.treeGridExport.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeGridExport_MouseClick);
            this.treeGridExport.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeGridExport_MouseDown);
            // 
            // RowCheck
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = false;
            this.RowCheck.DefaultCellStyle = dataGridViewCellStyle1;
            this.RowCheck.DefaultNodeImage = null;
            this.RowCheck.FillWeight = 58.36426F;
            this.RowCheck.HeaderText = "";
            this.RowCheck.Name = "RowCheck";
            this.RowCheck.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.RowCheck.ThreeState = true;
            // 
            // RevitGj
            // 
            this.RevitGj.FillWeight = 89.35147F;
            this.RevitGj.HeaderText = "Revit类型";
            this.RevitGj.Name = "RevitGj";
            this.RevitGj.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.RevitGj.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // CADGj
            // 
            this.CADGj.FillWeight = 152.2843F;
            this.CADGj.HeaderText = "算量构件类型";
            this.CADGj.Name = "CADGj";
            this.CADGj.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // treeViewMapnode
            // 
            this.treeViewMapnode.Location = new System.Drawing.Point(215, 74);
            this.treeViewMapnode.Name = "treeViewMapnode";
            this.treeViewMapnode.Size = new System.Drawing.Size(174, 185);
            this.treeViewMapnode.TabIndex = 3;
            this.treeViewMapnode.Visible = false;
            // 
            // CheckBox3D
            // 
            this.CheckBox3D.AutoSize = true;
            this.CheckBox3D.Location = new System.Drawing.Point(90, 452);
            this.CheckBox3D.Name = "CheckBox3D";
            this.CheckBox3D.Size = new System.Drawing.Size(96, 16);
            this.CheckBox3D.TabIndex = 5;
            this.CheckBox3D.Text = "导出三维信息";
            this.CheckBox3D.UseVisualStyleBackColor = true;
            // 
            // ckboxExportMEP
            // 
            this.ckboxExportMEP.AutoSize = true;
            this.ckboxExportMEP.Location = new System.Drawing.Point(12, 452);
            this.ckboxExportMEP.Name = "ckboxExportMEP";
            this.ckboxExportMEP.Size = new System.Drawing.Size(72, 16);
            this.ckboxExportMEP.TabIndex = 4;
            this.ckboxExportMEP.Text = "导出报表";
            this.ckboxExportMEP.UseVisualStyleBackColor = true;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Location = new System.Drawing.Point(325, 452);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 1;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // MepExportFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 487);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MepExportFrm";
            this.Text = "安装导出";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeGridExport)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReGet;
        private System.Windows.Forms.Button btnGZK;
        private System.Windows.Forms.Button btnExport;
        private VeldeVo.Common.Controls.DataGridTreeView.TreeGridView treeGridExport;
        private VeldeVo.Common.Controls.DataGridTreeView.TreeCheckBoxGridColumn RowCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn RevitGj;
        private System.Windows.Forms.DataGridViewTextBoxColumn CADGj;
        private System.Windows.Forms.TreeView treeViewMapnode;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox ckboxExportMEP;
        private System.Windows.Forms.CheckBox CheckBox3D;
    }
}
