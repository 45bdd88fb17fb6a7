// Stand-in for the civil calculation engine (VeldeVo.CivilProject.SlCalc, native, absent): item features read from the project database, and the cloud report as a copy of it.
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace VeldeVo.PMCivilProject.SlCalc
{
    /// <summary>
    /// 土建报表的导出：InitExportForPBim 打开工程库，GetXmtzValue 取构件计算项目的项目特征（工程库 pm_xmtz 表），
    /// ReleaseDataExportForPBim 结束；ExportTjCloud 在工程库旁写出云端用的土建报表 report_tj_cloud.pmdb
    /// </summary>
    public static class CBimTjReportOpr
    {
        private static string projectDb;
        private static Dictionary<string, string> xmtz;

        public static void InitExportForPBim(string sProjectDb)
        {
            projectDb = sProjectDb;
            xmtz = null;
        }

        /// <summary>
        /// 没有打开的工程库或没有该项时 sXmtz 为空串
        /// </summary>
        public static void GetXmtzValue(int iComId, string sHandle, string sCalitemid, ref string sXmtz)
        {
            if (xmtz == null)
            {
                xmtz = new Dictionary<string, string>();
                if (projectDb != null && File.Exists(projectDb))
                {
                    using (var connection = new SQLiteConnection("Data Source=" + projectDb))
                    {
                        connection.Open();
                        using (var cmd = new SQLiteCommand("select Handle, Calitemid, Xmtz from pm_xmtz", connection))
                        {
                            try
                            {
                                using (SQLiteDataReader reader = cmd.ExecuteReader())
                                {
                                    while (reader.Read()) xmtz[reader.GetValue(0) + "|" + reader.GetValue(1)] = reader.GetValue(2).ToString();
                                }
                            }
                            catch (SQLiteException)
                            {
                            }
                        }
                    }
                }
            }
            string value;
            sXmtz = xmtz.TryGetValue(sHandle + "|" + sCalitemid, out value) ? value : "";
        }

        public static void ReSetbNeedXmtz()
        {
            xmtz = null;
        }

        public static void ReleaseDataExportForPBim()
        {
            projectDb = null;
            xmtz = null;
        }

        public static void ExportTjCloud(string sProjectDb)
        {
            File.Copy(sProjectDb, Path.Combine(Path.GetDirectoryName(sProjectDb), "report_tj_cloud.pmdb"), true);
        }
    }
}
