/*
 * Dialog that splits the full score between the structural model category and the steel bar
 * category. On load, the data at the given path is read as standard data to show the total
 * structural volume and steel length. Every time a share changes, the combined shares are checked
 * against 1. OK saves the two shares into the "gjscoreratio" table, but only when they add up to 1
 * within 0.0001.
 */
using ProjectAutoScore.RvtProject;
using System;
using System.Collections.Generic;
using ProjectAutoScore.AutoScore;
using System.Windows.Forms;
using ProjectAutoScore.RvtProject.IntermediateLevel;
using ProjectAutoScore.RvtProject.UI;

namespace ProjectAutoScore.RvtProject.UI
{
    public partial class Form_IntermediateScore : Form
    {
        /// <summary>
        /// Path of the data set, used both to load the totals and to open the rule table.
        /// </summary>
        string strPBIMInfo = "";
        string strRuleTableName = "gjscoreratio";
        public Form_IntermediateScore(string sPBIMInfo)
        {
            strPBIMInfo = sPBIMInfo;
            InitializeComponent();
        }

        /// <summary>
        /// Only the standard side is filled, so the volume and length shown come from that data
        /// alone.
        /// </summary>
        private void Form_IntermediateScore_Load(object sender, EventArgs e)
        {
            IntermediateDataInfo newPBIMInfo = new IntermediateDataInfo();
            newPBIMInfo.InitDataInfo(strPBIMInfo);
            IntermediateAutoScore_GJInfo m_GJInfo = new IntermediateAutoScore_GJInfo();
            if (!m_GJInfo.GetStandardPBimData(newPBIMInfo))
            {
                MessageBox.Show("界面数据初始化失败!");
                return;
            }
            double dVolume = 0.0;
            double dSteelLength = 0.0;
            m_GJInfo.GetStructVolume(ref dVolume);
            m_GJInfo.GetSteelLength(ref dSteelLength);
            rfaCheckPartInfoCtrl_Struct.InitPartInfo("结构模型", dVolume, 20);
            rfaCheckPartInfoCtrl_Steelbar.InitPartInfo("钢筋构件", dSteelLength, 80);
            rfaCheckPartInfoCtrl_Struct.UserControlScoreChanged += new RfaCheckPartInfoCtrl.ScoreChangedHandle(ScoreChangedHandle);
            rfaCheckPartInfoCtrl_Steelbar.UserControlScoreChanged += new RfaCheckPartInfoCtrl.ScoreChangedHandle(ScoreChangedHandle);
        }

        /// <summary>
        /// Adds the two category shares under the same keys DoScoreRule reads. Add throws if the
        /// dictionary already holds either key, so the caller passes a new one. The total also
        /// includes any entries already in the dictionary.
        /// </summary>
        public void GetScoreTotol(ref Dictionary<string, double> dicRule, ref double dCurScore)
        {
            double dStruct = rfaCheckPartInfoCtrl_Struct.GetScore();
            double dSteel = rfaCheckPartInfoCtrl_Steelbar.GetScore();
            dicRule.Add("结构模型", dStruct);
            dicRule.Add("钢筋构件", dSteel);
            dCurScore = 0.0;
            foreach (KeyValuePair<string, double> item in dicRule)
            {
                dCurScore += item.Value;
            }
        }

        private bool trySaveDataInfo()
        {
            Dictionary<string, double> dicFamTypeRatio = new Dictionary<string, double>();
            double dCurScore = 0.0;
            GetScoreTotol(ref dicFamTypeRatio, ref dCurScore);
            // Example: 0.2 + 0.8 = 1.0 is accepted, while 0.25 + 0.8 = 1.05 is rejected as over
            // 100%.
            if (dCurScore - 1.0 > 0.0001)
            {
                MessageBox.Show("总比例超过100%,请重新设置");
                return false;
            }
            else
            {
                if (dCurScore - 1.0 < -0.0001)
                {
                    MessageBox.Show("总比例未达到100%,请重新设置");
                    return false;
                }
            }

            // The controller is disposed on both the failure path and the success path.
            GjScoreRatioDataCtrl ctrl = new GjScoreRatioDataCtrl(strPBIMInfo, strRuleTableName);
            if (!ctrl.CreateTable(strPBIMInfo, strRuleTableName))
            {
                ctrl.Dispose();
                MessageBox.Show("比例数据表建立失败,请重新执行");
                return false;
            }

            ctrl.AddRatioData(dicFamTypeRatio);
            ctrl.Dispose();
            return true;
        }

        private void ScoreChangedHandle(object sender, ScoreChangeEventArgs e)
        {
            // A total of up to 1.00002 is accepted, which absorbs floating-point error in shares
            // such as 0.2 + 0.8.
            double dTotol = rfaCheckPartInfoCtrl_Struct.GetScore() +
                            rfaCheckPartInfoCtrl_Steelbar.GetScore();
            if (dTotol > 1.00002)
            {
                e.IsLegal = false;
            }
            else
            {
                e.IsLegal = true;
            }
        }

        /// <summary>
        /// The dialog closes with OK only after the shares are saved. Otherwise it stays open so
        /// the user can correct them.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            if (!trySaveDataInfo())
            {
                return;
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
