/*
 * Dialog that lets a teacher pick an exam type from two mutually exclusive choices plus a
 * dependent third option. All three radio buttons have AutoCheck off, so the Click handlers set
 * every Checked and Enabled state by hand. GetExamType reads the result once the OK button has
 * closed the form with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ProjectAutoScore.AutoScore
{
    class Form_TeacherChooseExamType : Form
    {
        private IContainer components;

        private GroupBox groupBox2;

        private RadioButton radioButton_Intermediate;

        private RadioButton radioButton_SteelBar;

        private RadioButton radioButton_Primary;

        private Button button_OK;

        public Form_TeacherChooseExamType()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Starts with neither level chosen; GetExamType then reports the primary type until the
        /// intermediate option is picked.
        /// </summary>
        private void Form_TeacherChooseExamType_Load(object sender, EventArgs e)
        {
            this.radioButton_Primary.Checked = false;
            this.radioButton_Intermediate.Checked = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>
        /// Each click flips Primary and forces Intermediate to the opposite state, so exactly one
        /// of the two is checked after any click. The third button is enabled and checked only
        /// alongside Intermediate; turning Primary on disables it but leaves its Checked value as
        /// it was.
        /// </summary>
        private void radioButton_Primary_Click(object sender, EventArgs e)
        {
            if(!this.radioButton_Primary.Checked)
            {
                this.radioButton_Primary.Checked = true;
                if(this.radioButton_Intermediate.Checked)
                {
                    this.radioButton_Intermediate.Checked = false;
                }
                this.radioButton_SteelBar.Enabled = false;
            }else
            {
                this.radioButton_Primary.Checked = false;
                if(!this.radioButton_Intermediate.Checked)
                {
                    this.radioButton_Intermediate.Checked = true;
                }
                this.radioButton_SteelBar.Enabled = true;
                this.radioButton_SteelBar.Checked = true;
            }
        }
        /// <summary>
        /// Mirror of the Primary handler with the two roles swapped, so either button keeps the
        /// pair exclusive.
        /// </summary>
        private void radioButton_Intermediate_Click(object sender, EventArgs e)
        {
            if(!this.radioButton_Intermediate.Checked)
            {
                this.radioButton_Intermediate.Checked = true;
                if(this.radioButton_Primary.Checked)
                {
                    this.radioButton_Primary.Checked = false;
                }
                this.radioButton_SteelBar.Enabled = true;
                this.radioButton_SteelBar.Checked = true;
            }else
            {
                this.radioButton_Intermediate.Checked = false;
                if(!this.radioButton_Primary.Checked)
                {
                    this.radioButton_Primary.Checked = true;
                }
                this.radioButton_SteelBar.Enabled = false;
            }
        }

        /// <summary>
        /// With AutoCheck off and an empty handler, clicking this button changes nothing; its state
        /// follows the other two only.
        /// </summary>
        private void radioButton_SteelBar_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Only Intermediate decides the result; the third button's state is not read.
        /// </summary>
        public ExamTypeCtrl.ExamType GetExamType()
        {
            if(this.radioButton_Intermediate.Checked == true)
            {
                return ExamTypeCtrl.ExamType.eIntermediate_StructSteel;
            }else
            {
                return ExamTypeCtrl.ExamType.ePrimary_Struct;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if(disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Primary sits directly on the form while Intermediate and the third button share
        /// groupBox2; grouping does not link them, because AutoCheck is off on all three.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButton_Intermediate = new System.Windows.Forms.RadioButton();
            this.radioButton_SteelBar = new System.Windows.Forms.RadioButton();
            this.radioButton_Primary = new System.Windows.Forms.RadioButton();
            this.button_OK = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            base.SuspendLayout();
            this.groupBox2.Controls.Add(this.radioButton_Intermediate);
            this.groupBox2.Controls.Add(this.radioButton_SteelBar);
            this.groupBox2.Location = new System.Drawing.Point(13, 49);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(294, 65);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "groupBox2";
            this.radioButton_Intermediate.AutoCheck = false;
            this.radioButton_Intermediate.AutoSize = true;
            this.radioButton_Intermediate.Location = new System.Drawing.Point(6, 0);
            this.radioButton_Intermediate.Name = "radioButton_Intermediate";
            this.radioButton_Intermediate.Size = new System.Drawing.Size(71, 16);
            this.radioButton_Intermediate.TabIndex = 1;
            this.radioButton_Intermediate.Text = "中级考试";
            this.radioButton_Intermediate.UseVisualStyleBackColor = true;
            this.radioButton_Intermediate.Click += new System.EventHandler(this.radioButton_Intermediate_Click);
            this.radioButton_SteelBar.AutoCheck = false;
            this.radioButton_SteelBar.AutoSize = true;
            this.radioButton_SteelBar.Location = new System.Drawing.Point(29, 33);
            this.radioButton_SteelBar.Name = "radioButton_SteelBar";
            this.radioButton_SteelBar.Size = new System.Drawing.Size(71, 16);
            this.radioButton_SteelBar.TabIndex = 3;
            this.radioButton_SteelBar.TabStop = true;
            this.radioButton_SteelBar.Text = "钢筋工程";
            this.radioButton_SteelBar.UseVisualStyleBackColor = true;
            this.radioButton_SteelBar.Click += new System.EventHandler(this.radioButton_SteelBar_Click);
            this.radioButton_Primary.AutoCheck = false;
            this.radioButton_Primary.AutoSize = true;
            this.radioButton_Primary.Location = new System.Drawing.Point(19, 12);
            this.radioButton_Primary.Name = "radioButton_Primary";
            this.radioButton_Primary.Size = new System.Drawing.Size(71, 16);
            this.radioButton_Primary.TabIndex = 0;
            this.radioButton_Primary.TabStop = true;
            this.radioButton_Primary.Text = "初级考试";
            this.radioButton_Primary.UseVisualStyleBackColor = true;
            this.radioButton_Primary.Click += new System.EventHandler(this.radioButton_Primary_Click);
            this.button_OK.Location = new System.Drawing.Point(227, 124);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(79, 22);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button1_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(319, 158);
            base.Controls.Add(this.button_OK);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.radioButton_Primary);
            base.Name = "Form_TeacherChooseExamType";
            this.Text = "选择考试类型";
            base.Load += new System.EventHandler(this.Form_TeacherChooseExamType_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
