/*
 * A row control for one component type that shows its name and a value and lets the user edit an
 * integer percentage. Input comes through a digits-only text box and +/- buttons. Every change to
 * the text, including changes made by the buttons and by InitPartInfo, raises
 * UserControlScoreChanged so the owner can veto it. A vetoed value is stepped down by one until it
 * is accepted. GetScore returns the text as a fraction.
 */
using System;
using System.Windows.Forms;

namespace ProjectAutoScore.AutoScore
{
    partial class RfaCheckPartInfoCtrl : UserControl
    {
        #region 委托信息

        /// <summary>
        /// 委托类型;;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ScoreChangedHandle(object sender, ScoreChangeEventArgs e);
        #endregion

        #region 自定义内部变量;
        /// <summary>
        /// 自定义事件变量;
        /// </summary>
        public event ScoreChangedHandle UserControlScoreChanged;

        #endregion

        public RfaCheckPartInfoCtrl()
        {
            InitializeComponent();
        }

        #region 自定义方法
        /// <summary>
        /// 初始化构件信息;
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="dValue"></param>
        /// <param name="iDefScore"></param>
        /// <returns></returns>
        public bool InitPartInfo(string sName,double dValue,int iDefScore)
        {
            typeNameLabel.Text = sName;
            // Shows the value with three decimals, so 4.5 becomes "4.500"; setting the score text
            // on the next line also raises the change event.
            typeValueLabel.Text = dValue.ToString("0.000");
            typeScoreEdit.Text = iDefScore.ToString();
            return true;
        }

        /// <summary>
        /// 得到得分;
        /// </summary>
        /// <returns></returns>
        public double GetScore()
        {
            string sScore = typeScoreEdit.Text;
            double dScore = 0;
            double.TryParse(sScore, out dScore);
            // Converts percent to a fraction: "25" gives 0.25, and non-numeric text gives 0.
            return dScore/100;
        }
        #endregion


        #region  内部控件信息
        private void button_Sub_Click(object sender, EventArgs e)
        {
            if(!typeScoreEdit.Enabled)
            {
                return;
            }
            int iCurScore = 0;
            // Unparsable text counts as 0, so an empty box becomes "-1"; the new text goes through
            // TextChanged like typed input.
            int.TryParse(typeScoreEdit.Text, out iCurScore);
            iCurScore--;
            typeScoreEdit.Text = iCurScore.ToString();
        }

        private void button_Add_Click(object sender, EventArgs e)
        {
            if (!typeScoreEdit.Enabled)
            {
                return;
            }
            int iCurScore = 0;
            int.TryParse(typeScoreEdit.Text, out iCurScore);
            iCurScore++;
            typeScoreEdit.Text = iCurScore.ToString();
        }

        private void typeScoreEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace (8) and the digits '0' to '9' (48 to 57) pass through; any other key is
            // swallowed.
            if (e.KeyChar == 8)  //退格响应
            {
                e.Handled = false;
            }
            else if ((e.KeyChar < 48 || e.KeyChar > 57))
            {
                e.Handled = true;
            }
        }

        private void typeScoreEdit_TextChanged(object sender, EventArgs e)
        {
            if(UserControlScoreChanged != null)
            {
                ScoreChangeEventArgs checkEventArgs = new ScoreChangeEventArgs();
                // Handlers set IsLegal on the shared args object; with no subscriber, no check is
                // made.
                UserControlScoreChanged(sender, checkEventArgs);
                if(checkEventArgs.IsLegal)
                {
                    return;
                }
                else
                {
                    int iCurScore = 0;
                    int.TryParse(typeScoreEdit.Text, out iCurScore);
                    iCurScore--;
                    // Writing the lowered value raises TextChanged again, so the check repeats: if
                    // 101 is rejected and 100 accepted, the box ends at 100. The caret is then
                    // moved back to the end.
                    typeScoreEdit.Text = iCurScore.ToString();
                    typeScoreEdit.SelectionStart = typeScoreEdit.Text.Length;
                }
            }
        }
        #endregion
    }
}
