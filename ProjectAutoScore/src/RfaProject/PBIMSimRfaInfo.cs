/*
 * Loads reference figures for family scoring from one model database: volume and area totals, the
 * list of material names, and a per-name weight table. InitDataInfo fills every property in one
 * pass over three optional tables. Where a table is absent it leaves defaults, and it closes the
 * connection before returning true.
 */
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ImportExport.Data.Data;
using ProjectAutoScore.AutoScore;

namespace ProjectAutoScore.RfaProject
{
    class PBIMSimRfaInfo
    {
        public double VolumeSum
        {
            get; set;
        }
        public double AreaSum
        {
            get; set;
        }
        /// <summary>
        /// 材质信息
        /// </summary>
        public List<string> SimRfaMaterialList
        {
            get; set;
        }
        /// <summary>
        /// 规则
        /// </summary>
        public Dictionary<string, double> DicRule
        {
            get; set;
        }
        /// <summary>
        /// DicRule stays null until InitDataInfo runs; only the material list is ready after
        /// construction.
        /// </summary>
        public PBIMSimRfaInfo()
        {
            this.SimRfaMaterialList = new List<string>();
        }
        public bool InitDataInfo(string strPBIMPath)
        {
            CBimConnectOpr standBaseOpr = new CBimConnectOpr();
            // A failed connect returns false with every property still at its constructor value.
            if (!standBaseOpr.ConnectDb(true, strPBIMPath))
                return false;

            if (standBaseOpr.IsTableExsit("scorerfadata") == true)
            {
                CSQLTableCtrl itemTable = null;
                standBaseOpr.GetSQLTableCtrl("select * from scorerfadata", ref itemTable);
                itemTable.UpdateRecord();
                // Only the first row is read; later rows are ignored, and without the table both
                // sums stay 0.
                while (itemTable.TableNextRow())
                {
                    double dVolumeSum = 0.0f;
                    double dAreaSum = 0.0f;
                    itemTable.GetAsFloat("volumeSum", ref dVolumeSum);
                    itemTable.GetAsFloat("areaSum", ref dAreaSum);
                    this.VolumeSum = dVolumeSum;
                    this.AreaSum = dAreaSum;
                    break;
                }
                itemTable.Dispose();
            }
            if (standBaseOpr.IsTableExsit("rfamaterialdata") == true)
            {
                CSQLTableCtrl itemTable = null;
                standBaseOpr.GetSQLTableCtrl("select * from rfamaterialdata", ref itemTable);
                itemTable.UpdateRecord();
                // Every row is kept in table order, duplicates included.
                while (itemTable.TableNextRow())
                {
                    string strMatName = "";
                    itemTable.GetAsString("materialName", ref strMatName);
                    this.SimRfaMaterialList.Add(strMatName);
                }
                itemTable.Dispose();
            }
            this.DicRule = new Dictionary<string, double>();
            if(standBaseOpr.IsTableExsit("gjscoreratio") == true)
            {
                CSQLTableCtrl gjRatioTypeTable = null;
                standBaseOpr.GetSQLTableCtrl("select * from gjscoreratio", ref gjRatioTypeTable);
                gjRatioTypeTable.UpdateRecord();
                while (gjRatioTypeTable.TableNextRow())
                {
                    double dComRatio = 0.0f;
                    string strMainComName = "";
                    gjRatioTypeTable.GetAsString(GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.mainComtypeName, ref strMainComName);
                    gjRatioTypeTable.GetAsFloat(GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.comTypeRatio, ref dComRatio);
                    // Indexer assignment, so a repeated name keeps its last row's ratio rather
                    // than throwing.
                    DicRule[strMainComName] = dComRatio;
                }
                gjRatioTypeTable.Dispose();
            }else
            {
                // With no ratio table the weights fall back to material 10, volume 45 and area 45,
                // which sum to 100.
                DicRule["材质"] = 10;
                DicRule["体积"] = 45;
                DicRule["面积"] = 45;
            }
            standBaseOpr.Close();
            return true;
        }
    }
}
