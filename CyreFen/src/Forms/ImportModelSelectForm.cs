/*
 * Small dialog that asks which of two model kinds to import and leaves the answer in the public
 * modelImportType field. The two radio buttons update that field as they change. The OK and Cancel
 * buttons set IsOk, and FormClosed turns that flag into the final DialogResult, so any close that
 * does not go through OK reports Cancel.
 */
using System;
using System.Windows.Forms;

namespace CyreFen.Forms
{
    public partial class ImportModelSelectForm : Form
    {
        /// <summary>
        /// The designer checks rb_ImportTJ before its CheckedChanged handler is attached. Until a
        /// radio button actually changes, this field keeps the enum's default value.
        /// </summary>
        public ModelImportType modelImportType;
        /// <summary>
        /// This flag is true only after btn_OK_Click. The FormClosed handler reads it to decide the
        /// result.
        /// </summary>
        bool IsOk = false;
        public ImportModelSelectForm()
        {
            InitializeComponent();
        }

        private void RadioButton_CheckedChange(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // CheckedChanged fires both for the button being unchecked and for the one being
            // checked. Only the newly checked button updates the field.
            if (rb.Checked)
            {
                // Buttons are matched by their Name strings, so renaming a control in the designer
                // silently stops it from updating modelImportType.
                switch (rb.Name)
                {
                    case "rb_ImportTJ":
                        modelImportType = ModelImportType.土建;
                        break;
                    case "rb_ImportAZ":
                        modelImportType = ModelImportType.安装;
                        break;
                }
            }
        }

        private void btn_Cancle_Click(object sender, EventArgs e)
        {
            IsOk = false;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            IsOk = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void ImportModelSelectForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing from the title bar or with Alt+F4 leaves IsOk false, which forces Cancel
            // here.
            if (IsOk)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }
    }
}
