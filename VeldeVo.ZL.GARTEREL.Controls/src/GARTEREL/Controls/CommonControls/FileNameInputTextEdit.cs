/*
 * Text editor that cancels any edit whose new text is too long or matches a rejection pattern.
 */
namespace VeldeVo.ZL.GARTEREL.Controls.CommonControls
{
    using DevExpress.Xpf.Editors;
    using System.Text.RegularExpressions;

    public class FileNameInputTextEdit : TextEdit
    {
        public string MaskUnRegex { get; set; }

        public FileNameInputTextEdit()
        {
            base.EditValueChanging += new EditValueChangingEventHandler(this.OnEditValueChanging);
        }

        public virtual void MaskText(EditValueChangingEventArgs e, string newValue)
        {
            if (!string.IsNullOrEmpty(this.MaskUnRegex))
            {
                // A new Regex is built on every edit, and an invalid pattern throws here.
                Regex regex = new Regex(this.MaskUnRegex);
                if (regex.IsMatch(newValue))
                {
                    e.IsCancel = true;
                }
            }
        }

        public virtual void OnEditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            string str = e.NewValue as string;
            if (str != null)
            {
                // The limit is MaxLength when it is positive and 120 otherwise. For example, with
                // MaxLength 0, a 121-character value is cancelled.
                if (str.Length > ((base.MaxLength > 0) ? base.MaxLength : 120))
                {
                    e.IsCancel = true;
                }
                // Runs even after the length check has cancelled the edit. The base MaskText only
                // ever sets IsCancel and never clears it.
                this.MaskText(e, str);
            }
            // Marks every change as handled, including non-string values.
            e.Handled = true;
        }
    }
}
