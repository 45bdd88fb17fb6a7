/*
 * Lets the user split a 100% ratio among the building element types found in a model and choose
 * whether the non-component items count, then saves both. On Load the form fills a fixed list of
 * non-component items, then InitUI asks StandardPBimInfo for the element types present and stacks
 * one CheckPartInfoCtrl per found type, growing the window to fit. Each control reports edits to
 * ScoreChangedHandle, which marks a total above 1 as not legal. The save button runs
 * trySaveDataInfo, which demands a total within 0.0001 of 1, writes the ratios and the
 * project-info score through GjScoreRatioDataCtrl, and only then clears formIsCancel and closes.
 */
using ProjectAutoScore.CommonMethod;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ProjectAutoScore.AutoScore
{   
    internal class GjScoreRatio : Form
    {
        /// <summary>
        /// Element types read from the model by InitUI; it stays null until the Load handler
        /// assigns an empty list just before calling InitUI, so InitUI must not run before that.
        /// </summary>
        public List<ScoreDataItem> existMaintypeDataItemArr;
        /// <summary>
        /// Holds the CheckPartInfoCtrl instances actually shown, in display order; both the live
        /// total check and the save read their scores from this list only, so a type missing from
        /// the model adds nothing to any total.
        /// </summary>
        protected List<CheckPartInfoCtrl> simGJTypeScoreInfoArr = new List<CheckPartInfoCtrl>();
        /// <summary>
        /// Starts true and becomes false only after a successful save, so a caller reading it after
        /// the form closes can tell a save from a close by the window button.
        /// </summary>
        public bool formIsCancel { get; set; }
        /// <summary>
        /// Passed unchanged both to StandardPBimInfo when reading types and to GjScoreRatioDataCtrl
        /// when saving, so reading and writing use the same model info.
        /// </summary>
        private string strPBIMInfo = "";

        /// <summary>
        /// Name of the table that trySaveDataInfo asks GjScoreRatioDataCtrl to create and fill with
        /// the ratios.
        /// </summary>
        string strRuleTableName = "gjscoreratio";
        public GjScoreRatio(string sPBIMInfo)
        {
            
            this.strPBIMInfo = sPBIMInfo;
            this.InitializeComponent();

            this.formIsCancel = true;
        }

        public void InitUI()
        {
            //绘制界面
            StandardPBimInfo gjInfo = new StandardPBimInfo(strPBIMInfo);
            // Fills the list in place through the ref argument; every block below only searches
            // this list.
            gjInfo.GetGjInfo(ref existMaintypeDataItemArr);


            // Y starts at 40 because groupBox3, the column header row at y 0 with height 39, fills
            // the top of groupBox_Score; nYstart keeps the start so the growth can be worked out
            // at the end.
            int nYvalue = 40;
            int nYstart = 40;
            int nXvalue = 5;

            //柱
            CheckPartInfoCtrl checkCol = new CheckPartInfoCtrl();
            // Every block below follows one pattern: a control is built, but added, placed and
            // counted only when the type is found, and then with the first matching item. Block
            // order is the top-to-bottom display order. The fourth InitPartInfo argument differs
            // per type, and across all fourteen blocks these values add up to 100.
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "结构柱"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "结构柱");
                // The first argument repeats the MainType text that was matched, and the second is
                // the shown text, which differs for some types, as here.
                checkCol.InitPartInfo("结构柱", "柱", mainItem, 10);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                // Subscribing each control means any edit in any row re-runs the whole total
                // check, not only that row's value.
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }

            //梁
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "结构框架"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "结构框架");
                checkCol.InitPartInfo("结构框架", "梁", mainItem, 0);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }
            //板
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "楼板"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "楼板");
                checkCol.InitPartInfo("楼板", "楼板", mainItem,10);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }
            //墙
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "墙"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "墙");
                checkCol.InitPartInfo("墙", "墙", mainItem,20);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }
            //幕墙嵌板
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "幕墙嵌板"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "幕墙嵌板");
                checkCol.InitPartInfo("幕墙嵌板", "幕墙", mainItem, 0);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }
            //门
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "门"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "门");
                checkCol.InitPartInfo("门", "门", mainItem, 20);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }
            //窗
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "窗"))
            {               
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "窗");
                checkCol.InitPartInfo("窗", "窗", mainItem, 20);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }
            //楼梯
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "楼梯"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "楼梯");
                checkCol.InitPartInfo("楼梯", "楼梯", mainItem,5);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }
            //扶手
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "栏杆扶手"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "栏杆扶手");
                checkCol.InitPartInfo("栏杆扶手", "栏杆", mainItem, 0);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }

            //屋顶
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "屋顶"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "屋顶");
                checkCol.InitPartInfo("屋顶", "屋顶", mainItem, 15);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }

            //坡道
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "坡道"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "坡道");
                checkCol.InitPartInfo("坡道", "台阶/坡道", mainItem, 0);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }

            //墙饰条
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "墙饰条"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "墙饰条");
                checkCol.InitPartInfo("墙饰条", "墙饰条", mainItem, 0);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }
            //体量
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "体量"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "体量");
                checkCol.InitPartInfo("体量", "内建体量", mainItem, 0);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }
            //内建模型
            checkCol = new CheckPartInfoCtrl();
            if (existMaintypeDataItemArr.Exists(x => x.MainType == "常规模型"))
            {
                ScoreDataItem mainItem = existMaintypeDataItemArr.Find(x => x.MainType == "常规模型");
                checkCol.InitPartInfo("常规模型", "内建模型", mainItem, 0);
                checkCol.Location = new System.Drawing.Point(nXvalue, nYvalue);
                nYvalue += checkCol.Size.Height;
                checkCol.UserControlScoreChanged += ScoreChangedHandle;
                groupBox_Score.Controls.Add(checkCol);
                simGJTypeScoreInfoArr.Add(checkCol);
            }
            // Released once the type list is filled and every control is built; the list itself
            // stays in the field.
            gjInfo.Dispose();
            // Adds a 10 px bottom margin, then the group box, note label, save button and form all
            // grow or shift by nYvalue - nYstart. For example, two rows of height 30 give nYvalue
            // 40 + 30 + 30 + 10 = 110, so everything moves down 70 px.
            nYvalue += 10;

            //调整窗口
            this.groupBox_Score.Size = new System.Drawing.Size(groupBox_Score.Size.Width, groupBox_Score.Size.Height+(nYvalue - nYstart));
            label_Note.Location = new System.Drawing.Point(label_Note.Location.X, label_Note.Location.Y + (nYvalue - nYstart));
            button_Save.Location = new System.Drawing.Point(button_Save.Location.X, button_Save.Location.Y + (nYvalue - nYstart));
            this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height+(nYvalue - nYstart));
        }

        /// <summary>
        /// Re-adds every shown control's score on each change, not just the changed one, so the
        /// result always reflects all rows. The 1.00009 limit lets small double rounding pass,
        /// while rows of 0.5, 0.3 and 0.25 (total 1.05) mark the change as not legal.
        /// </summary>
        public void ScoreChangedHandle(object sender, ScoreChangeEventArgs e)
        {
            double dCurScore = 0;
            foreach (var item in simGJTypeScoreInfoArr)
            {
                dCurScore += item.GetScore();

            }
            if (dCurScore>1.00009)
            {
                e.IsLegal = false;
            }
            else
            {
                e.IsLegal = true;
            }
        }

        /// <summary>
        /// Returns true only when the total is within 0.0001 of 1, the table is created, and ratios
        /// and the project-info score have been written. With no element types shown the total is
        /// 0, so the save always stops at the below-100% message.
        /// </summary>
        private bool trySaveDataInfo()
        {
            Dictionary<string, double> dicRule = new Dictionary<string, double>();
            double dCurScore = 0.0;
            GetScoreTotol(ref dicRule, ref dCurScore);
            // Checks both sides with the same 0.0001 tolerance: 0.99995 passes, while 0.9998 shows
            // the below-100% message and 1.0002 the above-100% message; no data is written in
            // either case.
            if (dCurScore - 1.0 > 0.0001)
            {
                MessageBox.Show("总比例超过100%,请重新设置");
                return false;
            }
            else if (dCurScore - 1.0 < -0.0001)
            {
                MessageBox.Show("总比例未达到100%,请重新设置");
                return false;
            }
            GjScoreRatioDataCtrl dataOpreator = new GjScoreRatioDataCtrl(strPBIMInfo, strRuleTableName);
            // On failure the operator is disposed before returning, so nothing is left open when
            // the user retries.
            if (!dataOpreator.CreateTable(strPBIMInfo, strRuleTableName))
            {
                dataOpreator.Dispose();
                MessageBox.Show("比例数据表建立失败,请重新执行");
                return false;
            }

            // Ratios are written before the project-info score, each keyed by the control's
            // sTypeKey as built in GetScoreTotol.
            dataOpreator.AddRatioData(dicRule);
            //写是否判分数据表


            if (radioButton_CheckProjectInfo.Checked)
            {
                // The radio pair decides between writing 0.08 and 0 as the project-info score; the
                // list view rows in the Load handler add up to the 8 points named in its column
                // header (1+1+1+1+1+2+1).
                dataOpreator.AddProjectInfoScore(0.08);
            }
            else
            {
                dataOpreator.AddProjectInfoScore(0);
            }
            dataOpreator.Dispose();
            return true;
        }

        /// <summary>
        /// Wired to button_Save in InitializeComponent; the form stays open when the save fails, so
        /// the user can correct the ratios and try again.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if(!trySaveDataInfo())
            {
                return;
            }
            else
            {
                this.formIsCancel = false;
                Close();
            }
        }

        /// <summary>
        /// Resets the total but appends to the given dictionary without clearing it. Dictionary.Add
        /// throws ArgumentException on a repeated key, so the dictionary must not already hold any
        /// shown control's sTypeKey, and no two shown controls may share one.
        /// </summary>
        public void GetScoreTotol(ref Dictionary<string,double> dicRule,ref double dCurScore)
        {
            dCurScore = 0;
            foreach (var item in simGJTypeScoreInfoArr)
            {
                double dScore = item.GetScore();
                dCurScore += dScore;

                dicRule.Add(item.sTypeKey, dScore);
            }
        }
        /// <summary>
        /// Gives only the total, using a fresh dictionary so repeated calls never meet the
        /// repeated-key case.
        /// </summary>
        public void GetScoreTotol(ref double dCurScore)
        {
            Dictionary<string, double> dicRule = new Dictionary<string, double>();
             GetScoreTotol(ref dicRule, ref dCurScore);
        }

        #region 界面特效

        /// <summary>
        /// Both handlers set both buttons explicitly, so exactly one of the pair is checked when
        /// trySaveDataInfo reads radioButton_CheckProjectInfo.
        /// </summary>
        private void radioButton_CheckProjectInfo_Click(object sender, EventArgs e)
        {
            radioButton_CheckProjectInfo.Checked = true;
            radioButton_NoCheckProjectInfo.Checked = false;
        }

        private void radioButton_NoCheckProjectInfo_Click(object sender, EventArgs e)
        {
            radioButton_CheckProjectInfo.Checked = false;
            radioButton_NoCheckProjectInfo.Checked = true;
        }

        #endregion

        #region 界面初始化
        /// <summary>
        /// Builds the fixed layout; groupBox_Score starts only 47 px tall with just the header row,
        /// and InitUI later grows it and moves label_Note and button_Save down by the same amount.
        /// It also hooks the Load event, which is where InitUI runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.label15 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.button_Save = new System.Windows.Forms.Button();
            this.groupBox_Score = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label_ProjectInfo = new System.Windows.Forms.Label();
            this.label_CheckProjectInfo = new System.Windows.Forms.Label();
            this.radioButton_CheckProjectInfo = new System.Windows.Forms.RadioButton();
            this.radioButton_NoCheckProjectInfo = new System.Windows.Forms.RadioButton();
            this.listView_ProjectInfo = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.label_Note = new System.Windows.Forms.Label();
            this.groupBox_Score.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(29, 250);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(29, 12);
            this.label15.TabIndex = 14;
            this.label15.Text = "类型";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(434, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(101, 12);
            this.label17.TabIndex = 16;
            this.label17.Text = "类型占比（100%）";
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(524, 293);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(75, 23);
            this.button_Save.TabIndex = 24;
            this.button_Save.Text = "确定";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox_Score
            // 
            this.groupBox_Score.Controls.Add(this.groupBox3);
            this.groupBox_Score.Location = new System.Drawing.Point(12, 234);
            this.groupBox_Score.Name = "groupBox_Score";
            this.groupBox_Score.Size = new System.Drawing.Size(587, 47);
            this.groupBox_Score.TabIndex = 25;
            this.groupBox_Score.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(587, 39);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(302, 16);
            this.label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(29, 12);
            this.label21.TabIndex = 19;
            this.label21.Text = "体积";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(181, 16);
            this.label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(41, 12);
            this.label20.TabIndex = 18;
            this.label20.Text = "表面积";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(102, 16);
            this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(29, 12);
            this.label16.TabIndex = 17;
            this.label16.Text = "个数";
            // 
            // label_ProjectInfo
            // 
            this.label_ProjectInfo.AutoSize = true;
            this.label_ProjectInfo.Location = new System.Drawing.Point(12, 9);
            this.label_ProjectInfo.Name = "label_ProjectInfo";
            this.label_ProjectInfo.Size = new System.Drawing.Size(89, 12);
            this.label_ProjectInfo.TabIndex = 26;
            this.label_ProjectInfo.Text = "非构件类评分项";
            // 
            // label_CheckProjectInfo
            // 
            this.label_CheckProjectInfo.AutoSize = true;
            this.label_CheckProjectInfo.Location = new System.Drawing.Point(425, 9);
            this.label_CheckProjectInfo.Name = "label_CheckProjectInfo";
            this.label_CheckProjectInfo.Size = new System.Drawing.Size(65, 12);
            this.label_CheckProjectInfo.TabIndex = 27;
            this.label_CheckProjectInfo.Text = "是否判分：";
            // 
            // radioButton_CheckProjectInfo
            // 
            this.radioButton_CheckProjectInfo.AutoSize = true;
            this.radioButton_CheckProjectInfo.Checked = true;
            this.radioButton_CheckProjectInfo.Location = new System.Drawing.Point(500, 7);
            this.radioButton_CheckProjectInfo.Name = "radioButton_CheckProjectInfo";
            this.radioButton_CheckProjectInfo.Size = new System.Drawing.Size(35, 16);
            this.radioButton_CheckProjectInfo.TabIndex = 28;
            this.radioButton_CheckProjectInfo.TabStop = true;
            this.radioButton_CheckProjectInfo.Text = "是";
            this.radioButton_CheckProjectInfo.UseVisualStyleBackColor = true;
            this.radioButton_CheckProjectInfo.Click += new System.EventHandler(this.radioButton_CheckProjectInfo_Click);
            // 
            // radioButton_NoCheckProjectInfo
            // 
            this.radioButton_NoCheckProjectInfo.AutoSize = true;
            this.radioButton_NoCheckProjectInfo.Location = new System.Drawing.Point(560, 9);
            this.radioButton_NoCheckProjectInfo.Name = "radioButton_NoCheckProjectInfo";
            this.radioButton_NoCheckProjectInfo.Size = new System.Drawing.Size(35, 16);
            this.radioButton_NoCheckProjectInfo.TabIndex = 29;
            this.radioButton_NoCheckProjectInfo.Text = "否";
            this.radioButton_NoCheckProjectInfo.UseVisualStyleBackColor = true;
            this.radioButton_NoCheckProjectInfo.Click += new System.EventHandler(this.radioButton_NoCheckProjectInfo_Click);
            // 
            // listView_ProjectInfo
            // 
            this.listView_ProjectInfo.GridLines = true;
            this.listView_ProjectInfo.Location = new System.Drawing.Point(14, 31);
            this.listView_ProjectInfo.Name = "listView_ProjectInfo";
            this.listView_ProjectInfo.Size = new System.Drawing.Size(585, 177);
            this.listView_ProjectInfo.TabIndex = 30;
            this.listView_ProjectInfo.UseCompatibleStateImageBehavior = false;
            this.listView_ProjectInfo.View = System.Windows.Forms.View.Details;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 219);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 31;
            this.label1.Text = "构件类评分项";
            // 
            // label_Note
            // 
            this.label_Note.AutoSize = true;
            this.label_Note.Location = new System.Drawing.Point(25, 292);
            this.label_Note.Name = "label_Note";
            this.label_Note.Size = new System.Drawing.Size(329, 24);
            this.label_Note.TabIndex = 32;
            this.label_Note.Text = "注：自动评分设置的参数将应用于工程模型判分，系统将按照\r\n      上述参数进行自动评分如无特殊要求，请谨慎操作";
            // 
            // GjScoreRatio
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(611, 326);
            this.Controls.Add(this.label_Note);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView_ProjectInfo);
            this.Controls.Add(this.radioButton_NoCheckProjectInfo);
            this.Controls.Add(this.radioButton_CheckProjectInfo);
            this.Controls.Add(this.label_CheckProjectInfo);
            this.Controls.Add(this.label_ProjectInfo);
            this.Controls.Add(this.button_Save);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.groupBox_Score);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GjScoreRatio";
            this.ShowIcon = false;
            this.Text = "自动评分设置";
            this.Load += new System.EventHandler(this.GjScoreRatio_Load);
            this.groupBox_Score.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        } 
        #endregion

        /// <summary>
        /// Controls created in InitializeComponent; only button_Save, groupBox_Score, label_Note,
        /// listView_ProjectInfo and the two radio buttons are also used by the code above.
        /// </summary>
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;

        private System.Windows.Forms.Button button_Save;
        private System.Windows.Forms.GroupBox groupBox_Score;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label16;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; base.Dispose then handles the form
            // and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.Label label_ProjectInfo;
        private System.Windows.Forms.Label label_CheckProjectInfo;
        private System.Windows.Forms.RadioButton radioButton_CheckProjectInfo;
        private System.Windows.Forms.RadioButton radioButton_NoCheckProjectInfo;
        private System.Windows.Forms.ListView listView_ProjectInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label_Note;

        /// <summary>
        /// Runs once when the form loads: it builds the two columns and the seven fixed rows of
        /// non-component items, then prepares the type list and builds the element rows through
        /// InitUI.
        /// </summary>
        private void GjScoreRatio_Load(object sender, EventArgs e)
        {
            ColumnHeader columnHeader;

            columnHeader = new ColumnHeader();
            columnHeader.Text = "类型";
            columnHeader.Width = 260;
            columnHeader.TextAlign = HorizontalAlignment.Center;
            this.listView_ProjectInfo.Columns.Add(columnHeader);

            columnHeader = new ColumnHeader();
            columnHeader.Text = "分值（8分）";
            columnHeader.Width = 260;
            columnHeader.TextAlign = HorizontalAlignment.Center;
            this.listView_ProjectInfo.Columns.Add(columnHeader);

            // BeginUpdate and EndUpdate wrap the row adds so the list view repaints once at the
            // end and not after each row.
            listView_ProjectInfo.BeginUpdate();

            ListViewItem temp_item = new ListViewItem();
            temp_item.Text = "项目信息";
            temp_item.SubItems.Add("1分");
            this.listView_ProjectInfo.Items.Add(temp_item);

            temp_item = new ListViewItem();
            temp_item.Text = "标高";
            temp_item.SubItems.Add("1分");
            this.listView_ProjectInfo.Items.Add(temp_item);

            temp_item = new ListViewItem();
            temp_item.Text = "轴网";
            temp_item.SubItems.Add("1分");
            this.listView_ProjectInfo.Items.Add(temp_item);

            temp_item = new ListViewItem();
            temp_item.Text = "标注（尺寸、标高）";
            temp_item.SubItems.Add("1分");
            this.listView_ProjectInfo.Items.Add(temp_item);

            temp_item = new ListViewItem();
            temp_item.Text = "房间名称";
            temp_item.SubItems.Add("1分");
            this.listView_ProjectInfo.Items.Add(temp_item);

            temp_item = new ListViewItem();
            temp_item.Text = "明细表";
            temp_item.SubItems.Add("2分");
            this.listView_ProjectInfo.Items.Add(temp_item);

            temp_item = new ListViewItem();
            temp_item.Text = "图纸";
            temp_item.SubItems.Add("1分");
            this.listView_ProjectInfo.Items.Add(temp_item);
            listView_ProjectInfo.EndUpdate();
            // Must come before InitUI, which passes this field by ref to GetGjInfo and then
            // searches it.
            this.existMaintypeDataItemArr = new List<ScoreDataItem>();
            this.InitUI();
            this.StartPosition = FormStartPosition.CenterScreen;

        }
    }
}
