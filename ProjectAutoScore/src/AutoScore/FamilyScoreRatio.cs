/*
 * A dialog for setting how the family score is split between materials, volume and area. On load
 * it reads the family data at the given path and fills one row per part with default shares of 10,
 * 45 and 45 percent. It checks every edit so the three shares never exceed 100 percent together.
 * The confirm button saves the shares only when they total 100 percent and then closes the dialog
 * with formIsCancel cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ProjectAutoScore.RfaProject;

namespace ProjectAutoScore.AutoScore
{
    partial class FamilyScoreRatio : Form
    {
        public bool formIsCancel { get; set; }
        private string strPBIMInfo = "";
        private List<string> _MatInfoList;   //模型信息条目表
        private string strRuleTableName = "gjscoreratio";
        public FamilyScoreRatio(string sPBIMInfo, List<string> strMaterialList)
        {
            strPBIMInfo = sPBIMInfo;
            _MatInfoList = strMaterialList;
            InitializeComponent();
            // Starts as cancelled, so closing the dialog any way other than a successful save
            // reports a cancel.
            formIsCancel = true;
        }

        private void GjScoreRatio_Load(object sender, EventArgs e)
        {
            InitUI();
        }
        public void InitUI()
        {
            // 统计模型面积体积
            PBIMSimRfaInfo testRfaInfo = new PBIMSimRfaInfo();
            testRfaInfo.InitDataInfo(strPBIMInfo);

            this.rfaCheckPartInfoCtrl_Mat.InitPartInfo("材质", testRfaInfo.SimRfaMaterialList.Count, 10);
            this.rfaCheckPartInfoCtrl_Volume.InitPartInfo("体积", testRfaInfo.VolumeSum, 45);
            this.rfaCheckPartInfoCtrl_Area.InitPartInfo("面积", testRfaInfo.AreaSum, 45);

            rfaCheckPartInfoCtrl_Mat.UserControlScoreChanged += ScoreChangedHandle;
            rfaCheckPartInfoCtrl_Volume.UserControlScoreChanged += ScoreChangedHandle;
            rfaCheckPartInfoCtrl_Area.UserControlScoreChanged += ScoreChangedHandle;
        }

        public void ScoreChangedHandle(object sender, ScoreChangeEventArgs e)
        {
            double dScoreSum = this.rfaCheckPartInfoCtrl_Mat.GetScore() + this.rfaCheckPartInfoCtrl_Volume.GetScore()
                + this.rfaCheckPartInfoCtrl_Area.GetScore();
            // The small margin above 1 absorbs floating-point error in sums such as 0.1 + 0.45 +
            // 0.45.
            if (dScoreSum > 1.00002)
            {
                e.IsLegal = false;
                return;
            }
            e.IsLegal = true;
        }
        private bool trySaveDataInfo()
        {
            Dictionary<string, double> dicRule = new Dictionary<string, double>();
            double dCurScore = 0;
            GetScoreTotol(ref dicRule, ref dCurScore);
            // The total must be within 0.0001 of 1 on either side before anything is written.
            if ((dCurScore - 1) > 0.0001)
            {
                MessageBox.Show("总比例超过100%,请重新设置");
                return false;
            }
            if ((dCurScore - 1) < -0.0001)
            {
                MessageBox.Show("总比例未达到100%,请重新设置");
                return false;
            }
            GjScoreRatioDataCtrl pGjScoreRatioDataCtrl = new GjScoreRatioDataCtrl(strPBIMInfo, strRuleTableName);
            // The data control is disposed on both the failure path and the success path.
            if (!pGjScoreRatioDataCtrl.CreateTable(strPBIMInfo, strRuleTableName))
            {
                pGjScoreRatioDataCtrl.Dispose();
                MessageBox.Show("比例数据表建立失败,请重新执行");
                return false;
            }
            pGjScoreRatioDataCtrl.AddRatioData(dicRule);
            pGjScoreRatioDataCtrl.Dispose();
            return true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if(!trySaveDataInfo())
            {
                return;
            }
            this.formIsCancel = false;
            // formIsCancel is cleared before Close so the caller sees a confirmed result.
            this.Close();
        }

        public void GetScoreTotol(ref Dictionary<string, double> dicRule, ref double dCurScore)
        {
            double dMatRate = rfaCheckPartInfoCtrl_Mat.GetScore();
            double dAreaRate = rfaCheckPartInfoCtrl_Area.GetScore();
            double dVolumeRate = rfaCheckPartInfoCtrl_Volume.GetScore();

            // Add requires dicRule not to hold these keys already, or it throws; the keys match
            // those AutoScore_RfaInfo.GetScore reads from DicRule.
            dicRule.Add("材质", dMatRate);
            dicRule.Add("面积", dAreaRate);
            dicRule.Add("体积", dVolumeRate);
            dCurScore = 0;
            foreach (KeyValuePair<string, double> a in dicRule)
            {
                dCurScore += a.Value;
            }
        }
        public void GetScoreTotol(ref double dCurScore)
        {
            Dictionary<string, double> dicRule = new Dictionary<string, double>();
            // Uses a fresh dictionary so the duplicate-key rule of the other overload cannot be
            // broken.
            GetScoreTotol(ref dicRule, ref dCurScore);
        }

        private void FamilyScoreRatio_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

    }
}
