/*
 * A single row that shows one component type's count, area and volume and lets the user set that
 * type's share of the total score as a whole-number percentage. The +/- buttons and typing change
 * the box, and every change raises UserControlScoreChanged so the owner can accept or reject the
 * new value. A rejected value is lowered by one, which raises the event again until it is
 * accepted. GetScore turns the box text into a fraction.
 */
using System;
using System.Windows.Forms;

namespace ProjectAutoScore.AutoScore
{
    internal partial class CheckPartInfoCtrl : UserControl
    {
        public CheckPartInfoCtrl()
        {
            InitializeComponent();
        }

        public delegate void ScoreChangedHandle(object sender, ScoreChangeEventArgs e);

        /// <summary>
        /// 数据更改的时候触发的事件
        /// </summary>
        public event ScoreChangedHandle UserControlScoreChanged;

        //类型key
        public string sTypeKey { get; set; }

        public bool InitPartInfo(string strTypeKey,string sName, ScoreDataItem dataItem, int iDefScore)
        {
            sTypeKey = strTypeKey;
            this.typeNameLabel.Text = sName;

            // A null item shows "-" in every field and disables editing, which leaves the row's
            // score at zero.
            if (dataItem == null)
            {
                typeCountLabel.Text = "-";
            }
            else
            {
                typeCountLabel.Text = dataItem.GjNumber.ToString();
            }

            if (dataItem == null)
            {
                typeAreaLabel.Text = "-";
            }
            else
            {
                typeAreaLabel.Text = dataItem.AreaSum.ToString("0.000");
            }

            if (dataItem == null)
            {
                typeVolumeLabel.Text = "-";
            }
            else
            {
                typeVolumeLabel.Text = dataItem.VolumeSum.ToString("0.000");
            }

            if (dataItem == null)
            {
                this.typeScoreEdit.Text = "-";
                this.typeScoreEdit.Enabled = false;
                this.button_Sub.Enabled = false;
                this.button_Add.Enabled = false;
            }
            else
            {
                this.typeScoreEdit.Text = iDefScore.ToString();
            }
            return true;
        }

        // 返回类型比例
        public double GetScore()
        {
            string sTxt = typeScoreEdit.Text;
            double dRes = 0;
            double.TryParse(sTxt, out dRes);
            // Example: "25" gives 0.25; text that does not parse, such as the "-" of a disabled
            // row, gives 0.
            return dRes / 100;
        }
        private void button_Sub_Click(object sender, EventArgs e)
        {
            if (!typeScoreEdit.Enabled)
            {
                return;
            }
            int iValue = 0;
            // Text that is not an integer counts as 0 before the step.
            int.TryParse(typeScoreEdit.Text, out iValue);
            iValue--;
            typeScoreEdit.Text = iValue.ToString();
        }

        private void button_Add_Click(object sender, EventArgs e)
        {
            if (!typeScoreEdit.Enabled)
            {
                return;
            }
            int iValue = 0;
            int.TryParse(typeScoreEdit.Text, out iValue);
            iValue++;
            typeScoreEdit.Text = iValue.ToString();
        }

        private void typeScoreEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace (char 8) is let through; every other non-digit key is swallowed.
            if (e.KeyChar == (char)8)
            {
                e.Handled = false;
                return;
            }
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                e.Handled = true;
            }
        }

        private void typeScoreEdit_TextChanged(object sender, EventArgs e)
        {
            if(UserControlScoreChanged != null)
            {
                ScoreChangeEventArgs curArgs = new ScoreChangeEventArgs();
                UserControlScoreChanged(sender, curArgs);
                // IsLegal starts false, so a subscriber that never sets it rejects every value.
                if (curArgs.IsLegal)
                {

                }
                else 
                {
                    int iValue = 0;
                    int.TryParse(typeScoreEdit.Text, out iValue);
                    iValue--;
                    // Setting the text re-enters this handler, so rejection repeats one step at a
                    // time until the subscriber accepts; the caret is then moved to the end.
                    typeScoreEdit.Text = iValue.ToString();
                    typeScoreEdit.SelectionStart = typeScoreEdit.Text.Length;
                }
            }
        }
    }
    /// <summary>
    /// Carries the owner's verdict back to the row; IsLegal stays false until a handler sets it.
    /// </summary>
    internal class ScoreChangeEventArgs : EventArgs
    {
        public ScoreChangeEventArgs():base()
        {
            IsLegal = false;
        }

        public bool IsLegal { get; set; }
    }
}
