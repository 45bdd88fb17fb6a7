using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RevitHost
{
    /// <summary>
    /// This host has no user at the screen: while commands run, it answers the dialogs they open.
    /// A file dialog gets the next answer path and is accepted; a message box is printed and closed;
    /// any other dialog is confirmed with its accept button (or its button "确定"/"OK", or "导出" in an export window). A dialog
    /// still open after three answers is closed.
    /// </summary>
    public sealed class DialogUser : IDisposable
    {
        private readonly Queue<string> answers;
        private readonly Timer timer = new Timer { Interval = 300 };
        private readonly Dictionary<Form, int> tries = new Dictionary<Form, int>();

        public DialogUser(Queue<string> answers)
        {
            this.answers = answers;
            timer.Tick += (s, e) => AnswerOpenDialogs();
            timer.Start();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        private void AnswerOpenDialogs()
        {
            // Only the topmost (last opened) dialog can be answered, as by a user at the screen.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).Reverse().Take(1).ToList())
            {
                int n;
                tries.TryGetValue(form, out n);
                tries[form] = ++n;
                if (n > 3)
                {
                    Console.WriteLine("[dialog] closing unanswered '{0}'", form.Text);
                    form.Close();
                    continue;
                }
                ComboBox fileName = All(form).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                if (CommonDialogForm(form) && fileName != null && answers.Count > 0)
                {
                    fileName.Text = answers.Dequeue();
                    Console.WriteLine("[dialog] '{0}': {1}", form.Text, fileName.Text);
                    form.AcceptButton.PerformClick();
                    continue;
                }
                IButtonControl accept = form.AcceptButton ?? All(form).OfType<Button>().FirstOrDefault(b => b.Text == "确定" || b.Text == "OK" || b.Text == "导出");
                // A message box (Mono's form for it) keeps its text in a field: printed with the title.
                object text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                Console.WriteLine("[dialog] '{0}'{1}: {2}", form.Text, text == null ? "" : " " + text, accept == null ? "close" : ((Control)accept).Text);
                // Clicked after this tick returns: the click may open a further dialog, which later ticks answer.
                if (accept != null) form.BeginInvoke((Action)accept.PerformClick);
                else form.Close();
            }
        }

        private static bool CommonDialogForm(Form form)
        {
            return form.GetType().DeclaringType == typeof(CommonDialog);
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
