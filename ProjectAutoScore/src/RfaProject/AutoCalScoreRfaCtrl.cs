/*
 * Holds two model-database paths for family-style scoring. IsRfaPBim checks the first path for a
 * non-empty scorerfadata table. DoCalScore hands both paths to AutoScore_RfaInfo, which writes the
 * score and JSON back.
 */
using VeldeVo.Common.CommonClass;
using VeldeVo.ImportExport.Data.Data;
using ProjectAutoScore.AutoScore;

namespace ProjectAutoScore.RfaProject
{
    class AutoScoreRfaCtrl
    {
        protected string sStandPBIMPath;
        protected string sNewPBIMPat;
        protected CBimConnectOpr standBaseOpr;
        public AutoScoreRfaCtrl(string strStandPBIMPath, string strNewPBIMPath)
        {
            this.sStandPBIMPath = strStandPBIMPath;
            this.sNewPBIMPat = strNewPBIMPath;
            standBaseOpr = new CBimConnectOpr();
        }
        /// <summary>
        /// Returns true only when the table exists and holds at least one row; the loop just tests
        /// for a first row. The connection is closed on both table branches, while a failed connect
        /// returns false at once.
        /// </summary>
        public bool IsRfaPBim()
        {
            if (!this.standBaseOpr.ConnectDb(true, this.sStandPBIMPath))
                return false;
            if(standBaseOpr.IsTableExsit("scorerfadata") == true)
            {
                CSQLTableCtrl itemTable = null;
                this.standBaseOpr.GetSQLTableCtrl("select * from scorerfadata", ref itemTable);
                itemTable.UpdateRecord();
                bool bOpen = false;
                while (itemTable.TableNextRow())
                {
                    bOpen = true;
                    break;
                }
                itemTable.Dispose();
                this.standBaseOpr.Close();
                return bOpen;
            }
            this.standBaseOpr.Close();
            return false;
        }
        /// <summary>
        /// Always returns true; score and JSON come back through the ref arguments. isRfa tells what the
        /// student handed in; a project has no family tables, so it scores by what they lack.
        /// </summary>
        public bool DoCalScore(bool isRfa, double dFullScore, ref double dCurScore, ref string sJson)
        {
            // A new AutoScore_RfaInfo per call, so nothing carries over between scorings; the
            // stand path is passed first.
            AutoScore_RfaInfo autoScore_RfaInfo = new AutoScore.AutoScore_RfaInfo();
            autoScore_RfaInfo.BuildScoreDataItem(sStandPBIMPath, sNewPBIMPat);

            autoScore_RfaInfo.GetScore(dFullScore, ref dCurScore, ref sJson);
            return true;
        }
    }
}
