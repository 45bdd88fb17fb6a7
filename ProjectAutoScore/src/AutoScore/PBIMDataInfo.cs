/*
 * Loads a PBim model database into memory for scoring. InitDataInfo connects to the given path and
 * fills floors, components with their type names, selected parameter values per component, the
 * component-type name map and, when present, the ratio rules, then closes the connection.
 * InitProjectInfo reconnects to the remembered path to load project parameters, report rows, type
 * counts and axis JSON, so it must run after InitDataInfo. PBIMProjectInfo, PBIMRevitReportInfo
 * and PBIMRevitOtherInfo walk every row of a query themselves. PBIMSimFloorInfo, PBIMSimGJInfo and
 * PBIMSimGJParmInfo read only the current row and leave the cursor to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ImportExport.Data.Data;
using Newtonsoft.Json;
using System.Windows.Forms;

namespace ProjectAutoScore.AutoScore
{
    #region 辅助类
    /// <summary>
    /// 项目信息
    /// </summary>
    class PBIMProjectInfo
    {
        /// <summary>
        /// 参数名称对应的参数值;
        /// </summary>
        public Dictionary<string, string> parmNameMap
        {
            get;set;
        }

        public PBIMProjectInfo()
        {
            parmNameMap = new Dictionary<string, string>();
            
        }

        /// <summary>
        /// 初始化数据;
        /// </summary>
        /// <param name="sqlTableCtrl"></param>
        public void InitData(CSQLTableCtrl sqlTableCtrl)
        {
            // Consumes the cursor to its end; if a parameter name repeats, the value from its last
            // row is kept.
            while (sqlTableCtrl.TableNextRow())
            {
                string sParmName = "";
                string sParmValue = "";
                sqlTableCtrl.GetAsString(RevitProjectInfoTable.CFieldInfo.parmname, ref sParmName);
                sqlTableCtrl.GetAsString(RevitProjectInfoTable.CFieldInfo.parmvalue, ref sParmValue);
                parmNameMap[sParmName] = sParmValue;
            }
        }


    }

    /// <summary>
    /// 轴网信息;
    /// </summary>
    class PBIMRevitAxisInfo
    {
        /// <summary>
        /// Filled by JSON deserialization in PBIMDataInfo.InitProjectInfo, which matches these
        /// public fields by name; any field absent from the JSON stays null.
        /// </summary>
        public string ARC;
        public string HOR;
        public string SYMBOL;
        public string VER;
        public string OBL;
        public string OTHER;
    }

    /// <summary>
    /// 报表信息;
    /// </summary>
    class PBIMRevitReportInfo
    {
        /// <summary>
        /// 统计部分结果;
        /// </summary>
        public List<SimReportInfo> simReportInfoList
        {
            get;
            set;
        }

        public PBIMRevitReportInfo()
        {
            simReportInfoList = new List<SimReportInfo>();
        }

        /// <summary>
        /// 初始化数据;
        /// </summary>
        /// <param name="sqlTableCtrl"></param>
        public void InitData(CSQLTableCtrl sqlTableCtrl)
        {
            // Each row becomes one SimReportInfo in row order; unlike the dictionaries in the
            // other classes, duplicate report names are all kept.
            while (sqlTableCtrl.TableNextRow())
            {
                string sReportName = "";
                string sReportInfo = "";
                sqlTableCtrl.GetAsString(RevitReportInfoTable.CFieldInfo.reportName, ref sReportName);
                sqlTableCtrl.GetAsString(RevitReportInfoTable.CFieldInfo.info, ref sReportInfo);

                SimReportInfo tempItem = new SimReportInfo(sReportName, sReportInfo);
                simReportInfoList.Add(tempItem);
            }
        }

        /// <summary>
        /// 简单的统计信息报表
        /// </summary>
        public class SimReportInfo
        {
            protected string sReportName;
            protected string[] sReportColArr;
            /// <summary>
            /// 报表中每一列的内容; 构件数量、构件个数、得分、满分、违反项数，各项目符合情况（墙 5 5 ）
            /// </summary>
            public string[] ReportColArr
            {
                get { return sReportColArr; }
            }

            public SimReportInfo(string reportName,string sReportInfo)
            {
                sReportName = reportName;
                // Splits on ';' into columns: "5;5;80" gives three entries, and text with no ';'
                // gives a single entry.
                sReportColArr = sReportInfo.Split(';');
            }

            /// <summary>
            /// 信息输出;
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Produces "名称：<name>，" followed by each column and a space, so the result ends
                // with a space: for columns ["5","80"] it is "名称：墙，5 80 ".
                string retStr = System.String.Format("名称：{0}，", sReportName);

                foreach (string item in sReportColArr)
                {
                    retStr += item + " ";
                }
                return retStr;
            }
        }
    }

    /// <summary>
    /// 其它字段;
    /// </summary>
    class PBIMRevitOtherInfo
    {
        /// <summary>
        /// 类型名称对应的数量;
        /// </summary>
        public Dictionary<string, int> typeInfoMap
        {
            get;
            set;
        }

        public PBIMRevitOtherInfo()
        {
            typeInfoMap = new Dictionary<string, int>();

        }

        /// <summary>
        /// 初始化数据;
        /// </summary>
        /// <param name="sqlTableCtrl"></param>
        public void InitData(CSQLTableCtrl sqlTableCtrl)
        {
            // Walks the rows the same way as the project info; if a type name repeats, the count
            // from its last row is kept.
            while (sqlTableCtrl.TableNextRow())
            {
                string sTypeName = "";
                int iCount = 0;
                sqlTableCtrl.GetAsString(RevitOtherInfoTable.CFieldInfo.typeName, ref sTypeName);
                sqlTableCtrl.GetAsInteger(RevitOtherInfoTable.CFieldInfo.count, ref iCount);
                typeInfoMap[sTypeName] = iCount;
            }
        }


    }

    /// <summary>
    /// 楼层
    /// </summary>
    class PBIMSimFloorInfo
    {
        public PBIMSimFloorInfo()
        {

        }

        /// <summary>
        /// 初始化数据;
        /// </summary>
        /// <param name="sqlTableCtrl"></param>
        public void InitData(CSQLTableCtrl sqlTableCtrl)
        {
            // Reads only the current row. Both columns are read as text and parsed with
            // double.TryParse in the current culture: "3.6" becomes 3.6, and unparsable text
            // becomes 0 instead of failing.
            string sldmdg = "";
            string scg = "";
            sqlTableCtrl.GetAsString("ldmbg", ref sldmdg);
            sqlTableCtrl.GetAsString("cg", ref scg);
            double dldmdg = 0;
            double dcg = 0;
            double.TryParse(sldmdg, out dldmdg);
            double.TryParse(scg, out dcg);
            ldmbg = dldmdg;
            cg = dcg;
        }

        /// <summary>
        /// 楼顶标高
        /// </summary>
        public double ldmbg
        {
            get;
            set;
        }
        /// <summary>
        /// 层高
        /// </summary>
        public double cg
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 构建参数信息;
    /// </summary>
    class PBIMSimGJParmInfo
    {
        /// <summary>
        /// 初始化数据;
        /// </summary>
        /// <param name="sqlTableCtrl"></param>
        public void InitData(CSQLTableCtrl sqlTableCtrl)
        {
            // Reads one row of the joined gjparminfo query: the parameter-name id, and the
            // parameter's text taken from parmtextId through its value id.
            int iParmNameId = 0;
            string sParmValue = "";
            sqlTableCtrl.GetAsInteger("gj_ParmName", ref iParmNameId);
            sqlTableCtrl.GetAsString("gj_ParmValue", ref sParmValue);
            ParmNameId = iParmNameId;
            ParmValue = sParmValue;
        }

        /// <summary>
        /// 参数ID
        /// </summary>
        public int ParmNameId
        {
            get;
            set;
        }

        /// <summary>
        /// 参数值
        /// </summary>
        public string ParmValue
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 模型构件索引表;
    /// </summary>
    class PBIMSimGJInfo
    {
        /// <summary>
        /// 初始化数据;
        /// </summary>
        /// <param name="sqlTableCtrl"></param>
        public void InitData(CSQLTableCtrl sqlTableCtrl)
        {
            // Reads the current row of the component join by its gj_ aliases and starts a fresh,
            // empty parameter list.
            int iGJId = 0;
            int iComId = 0;
            string sHandle = "";
            string sComTypeName = "";
            int iComType = 0;
            sqlTableCtrl.GetAsInteger("gj_id", ref iGJId);
            sqlTableCtrl.GetAsInteger("gj_comid", ref iComId);
            sqlTableCtrl.GetAsString("gj_handle", ref sHandle);
            sqlTableCtrl.GetAsInteger("gj_comtype", ref iComType);
            sqlTableCtrl.GetAsString("gj_comtypename", ref sComTypeName);
            GJ_Id = iGJId;
            GJ_ComId = iComId;
            GJ_Handle = sHandle;
            GJ_ComType = iComType;
            GJ_ComTypeName = sComTypeName;
            SimGJParmInfoList = new List<PBIMSimGJParmInfo>();
        }

        /// <summary>
        /// 设置GJParm信息;
        /// </summary>
        /// <param name="sqlTableCtrl"></param>
        public void SetGJParm(CSQLTableCtrl sqlTableCtrl)
        {
            // Appends one parameter read from the caller's current row. The list is created only
            // in InitData, so that must run first or this line meets a null list.
            PBIMSimGJParmInfo tempItem = new PBIMSimGJParmInfo();
            tempItem.InitData(sqlTableCtrl);
            SimGJParmInfoList.Add(tempItem);
        }

        /// <summary>
        /// GJ索引号
        /// </summary>
        public int GJ_Id
        {
            get;
            set;
        }
        /// <summary>
        /// 算法使用，直接使用它操作
        /// </summary>
        public int GJ_ComId
        {
            get;
            set;
        }
        /// <summary>
        /// 非算法启动引擎设置的值
        /// </summary>
        public string GJ_Handle
        {
            get;
            set;
        }
        /// <summary>
        /// 构件类型
        /// </summary>
        public int GJ_ComType
        {
            get;
            set;
        }
        /// <summary>
        /// 构件类型对应的名称;
        /// </summary>
        public string GJ_ComTypeName
        {
            get;
            set;
        }
        /// <summary>
        /// 构件对应的参数值;
        /// </summary>
        public List<PBIMSimGJParmInfo> SimGJParmInfoList
        {
            get;
            set;
        }
    }
    #endregion
    /// <summary>
    /// PBim中数据信息类;
    /// </summary>
    class PBIMDataInfo : IDisposable
    {
        /// <summary>
        /// Shared by InitDataInfo, InitProjectInfo and Dispose; each Init method connects it and
        /// closes it again before returning true.
        /// </summary>
        protected CBimConnectOpr standBaseOpr;

        #region 属性
        /// <summary>
        /// 楼层信息;
        /// </summary>
        public List<PBIMSimFloorInfo> SimFloorInfoArr
        {
            get;
            set;
        }

        /// <summary>
        /// 构件信息
        /// </summary>
        public List<PBIMSimGJInfo> SimGJInfoArr
        {
            get;
            set;
        }

        /// <summary>
        /// 对应的Id索引值;
        /// </summary>
        public Dictionary<string, int> DicParmtextNametoId
        {
            get;
            set;
        }

        /// <summary>
        /// CompType对应的名称
        /// </summary>
        public Dictionary<int, string> DicComtypeToName
        {
            get;
            set;
        }

        /// <summary>
        /// 决定构件的权值
        /// </summary>
        public Dictionary<string, double> DicRatioRule
        {
            get;
            set;
        }

        /// <summary>
        /// 项目信息
        /// </summary>
        public PBIMProjectInfo ProjectInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 报表信息;
        /// </summary>
        public PBIMRevitReportInfo ReportInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 其它信息;
        /// </summary>
        public PBIMRevitOtherInfo OtherInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 轴网信息;
        /// </summary>
        public PBIMRevitAxisInfo axisInfo
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Only the collections filled by InitDataInfo are created here; ProjectInfo, ReportInfo,
        /// OtherInfo and axisInfo stay null until InitProjectInfo runs.
        /// </summary>
        public PBIMDataInfo()
        {
            standBaseOpr = new CBimConnectOpr();
            SimFloorInfoArr = new List<PBIMSimFloorInfo>();
            SimGJInfoArr = new List<PBIMSimGJInfo>();
            DicParmtextNametoId = new Dictionary<string, int>();
            DicComtypeToName = new Dictionary<int, string>();
            DicRatioRule = new Dictionary<string, double>();
        }

        /// <summary>
        /// 当前打开的路径;
        /// </summary>
        protected string curPBIMPath = "";
        /// <summary>
        /// 初始化数据;
        /// </summary>
        /// <param name="sPBIMPath"></param>
        /// <returns></returns>
        public virtual bool InitDataInfo(string sPBIMPath)
        {
            // Stored before connecting, so InitProjectInfo later reopens this same path even if
            // this connect fails.
            curPBIMPath = sPBIMPath;
            if (!standBaseOpr.ConnectDb(true, sPBIMPath))
            {
                return false;
            }


            //楼层数据;
            CSQLTableCtrl executeCmd = null;
            standBaseOpr.GetSQLTableCtrl("select * from floor", ref executeCmd);
            // Every query in this file calls UpdateRecord once before stepping through rows with
            // TableNextRow.
            executeCmd.UpdateRecord();
            // The loop advances the cursor, and PBIMSimFloorInfo.InitData reads just the current
            // row, giving one object per floor row.
            while(executeCmd.TableNextRow())
            {
                PBIMSimFloorInfo tempItem = new PBIMSimFloorInfo();

                tempItem.InitData(executeCmd);

                SimFloorInfoArr.Add(tempItem);
            }
            executeCmd.Dispose();

            // 构件索引数据
            CSQLTableCtrl executeGJCmd = null;
            // Joins each gjindexinfo row to its component and that component's type, aliasing the
            // columns to the gj_ names PBIMSimGJInfo.InitData reads. Because the joins are inner
            // joins, index rows whose comid has no matching component or type are left out.
            standBaseOpr.GetSQLTableCtrl("select gjindexinfo.id gj_id,gjindexinfo.comid gj_comid,gjindexinfo.handle gj_handle,com_comtype gj_comtype,com_comtypename gj_comtypename " +
                "from gjindexinfo inner join (select c.id com_comid, comt.comtype com_comtype, comt.name com_comtypename from components c inner join comtypeinfo comt on c.comtype=comt.comtype) as com " +
                "on gjindexinfo.comid = com_comid", ref executeGJCmd);
            executeGJCmd.UpdateRecord();
            while (executeGJCmd.TableNextRow())
            {
                PBIMSimGJInfo tempItem = new PBIMSimGJInfo();

                tempItem.InitData(executeGJCmd);

                SimGJInfoArr.Add(tempItem);
            }
            executeGJCmd.Dispose();

            //ParmTextId列表;
            //获取几个主要索引
            string sParmTextIdList = "";
            CSQLTableCtrl executeParmTextCmd = null;
            // Fetches ids for only these ten parameter names. Each id is appended to a
            // comma-separated list for the IN clause below; ids 3, 7 and 12 give "3,7,12".
            standBaseOpr.GetSQLTableCtrl("select * from parmtextid where name in ('体积','顶部高程','底部高程','面积','长度','实际踢面数','实际踢面高度','PointInfo','lineInfo','MatName')", ref executeParmTextCmd);
            executeParmTextCmd.UpdateRecord();
            while (executeParmTextCmd.TableNextRow())
            {
                if(sParmTextIdList.Length>0)
                {
                    sParmTextIdList += ",";
                }
                
                int iId = 0;
                string sName = "";
                executeParmTextCmd.GetAsInteger("id", ref iId);
                executeParmTextCmd.GetAsString("name", ref sName);
                sParmTextIdList += iId.ToString();
                
                // Add throws on a repeated name, so parmtextid must hold each of these names once.
                // Nothing is cleared, so a second InitDataInfo call on the same instance also
                // throws here.
                DicParmtextNametoId.Add(sName, iId);
            }
            executeParmTextCmd.Dispose();


            // Fetches, for every component, the text of each parameter whose name id is in the
            // list; the value text comes from parmtextId through parmvalueid.
            string sGJParmInfo = System.String.Format("select gjparminfo.gjid gj_id,gjparminfo.parmnameid gj_ParmName,parmtextId.name gj_ParmValue " +
                "from gjparminfo inner join parmtextId on gjparminfo.parmvalueid=parmtextId.id where gjparminfo.parmnameid in ({0})", sParmTextIdList);
            CSQLTableCtrl executeGjParmTextCmd = null;
            standBaseOpr.GetSQLTableCtrl(sGJParmInfo, ref executeGjParmTextCmd);
            executeGjParmTextCmd.UpdateRecord();
            while(executeGjParmTextCmd.TableNextRow())
            {
                int gjId = 0;
                executeGjParmTextCmd.GetAsInteger("gj_id", ref gjId);
                PBIMSimGJInfo tempGjInfo = null;
                // Linear search for the first component with this gj_id, repeated for every
                // parameter row. Parameter rows for components not loaded above are dropped.
                for (int index = 0; index < SimGJInfoArr.Count;index++ )
                {
                    if(SimGJInfoArr[index].GJ_Id==gjId)
                    {
                        tempGjInfo = SimGJInfoArr[index];
                        break;
                    }
                }

                if(tempGjInfo != null)
                {
                    tempGjInfo.SetGJParm(executeGjParmTextCmd);
                }
            }
            executeGjParmTextCmd.Dispose();


            // Gtype 信息
            CSQLTableCtrl executeComTypeCmd = null;
            standBaseOpr.GetSQLTableCtrl("select * from comtypeinfo", ref executeComTypeCmd);
            executeComTypeCmd.UpdateRecord();
            
            while (executeComTypeCmd.TableNextRow())
            {
                int iComType = 0;
                string sComTypeName = "";
                executeComTypeCmd.GetAsInteger("comtype", ref iComType);
                executeComTypeCmd.GetAsString("name", ref sComTypeName);
                // Keeps a type only when its value below the leading digit is zero or above
                // 990000. For example, 2000000 has 7 digits and 2000000 % 10^6 = 0, so it is kept.
                // 1010000 gives 10000 and is skipped. 12995000 has 8 digits and gives 2995000, so
                // it is kept. A one-digit type gives x % 1 = 0 and is always kept. For negatives,
                // C# % keeps the sign, so -1200 gives -200 and is skipped.
                int iBitCount = System.Math.Abs(iComType).ToString().Length;
                int iMod = 0;
                iMod = iComType % (int)System.Math.Pow(10, iBitCount - 1);
                if(iMod!=0 && iMod<=990000)
                {
                    continue;
                }
                // Add throws if the same type number appears twice among the rows that are kept.
                DicComtypeToName.Add(iComType, sComTypeName);
            }
            executeComTypeCmd.Dispose();
                        
            // Ratio rules are read only from a table literally named "gjscoreratio", the default
            // name in GjScoreRatioDataCtrl, using its mainComTypeName and comTypeRatio columns.
            // Without that table DicRatioRule stays empty. A row that AddProjectInfoScore writes
            // into this table shows up here under ScoreCommonFun.ProjectInfoKeyName.
            if (standBaseOpr.IsTableExsit("gjscoreratio"))
            { //占比规则表
                CSQLTableCtrl executeRatioCmd = null;
                standBaseOpr.GetSQLTableCtrl("select * from gjscoreratio", ref executeRatioCmd);
                executeRatioCmd.UpdateRecord();
                while (executeRatioCmd.TableNextRow())
                {
                    string sRuleName = "";
                    double dRuleParm = 0;
                    executeRatioCmd.GetAsString("mainComTypeName", ref sRuleName);
                    executeRatioCmd.GetAsFloat("comTypeRatio", ref dRuleParm);
                    // Add throws on a repeated rule name.
                    DicRatioRule.Add(sRuleName, dRuleParm);
                }
                executeRatioCmd.Dispose();
            }
            
            // The connection is closed only on this path; the one early return happens when the
            // connect fails.
            standBaseOpr.Close();
            return true;
        }


        /// <summary>
        /// 初始化信息
        /// </summary>
        /// <returns></returns>
        public bool InitProjectInfo()
        {
            // Reuses the path saved by InitDataInfo, so that call must come first.
            if (!standBaseOpr.ConnectDb(true, curPBIMPath))
            {
                return false;
            }

            //项目信息;
            CSQLTableCtrl executeCmd = null;
            // Each info object is created before its query runs, so it exists, possibly empty,
            // even when the query yields no rows.
            ProjectInfo = new PBIMProjectInfo();
            standBaseOpr.GetSQLTableCtrl("select * from revitProjectInfo", ref executeCmd);
            if(executeCmd!=null)
            {
                executeCmd.UpdateRecord();
                ProjectInfo.InitData(executeCmd);
                executeCmd.Dispose();
            }
            
            //报表信息;
            ReportInfo = new PBIMRevitReportInfo();
            standBaseOpr.GetSQLTableCtrl("select * from revitReportInfo", ref executeCmd);
            if (executeCmd != null)
            {
                executeCmd.UpdateRecord();
                ReportInfo.InitData(executeCmd);
                executeCmd.Dispose();
            }

            OtherInfo = new PBIMRevitOtherInfo();
            //其它信息，务必给出的内容;
            standBaseOpr.GetSQLTableCtrl("select * from revitOtherInfo", ref executeCmd);
            if (executeCmd != null)
            {
                executeCmd.UpdateRecord();
                OtherInfo.InitData(executeCmd);
                executeCmd.Dispose();
            }
           

            // Each row is deserialized in turn and replaces the previous result, so axisInfo ends
            // up with the last row's JSON; with no rows it keeps its earlier value.
            standBaseOpr.GetSQLTableCtrl("select * from axisshowinfo", ref executeCmd);
            if (executeCmd != null)
            {
                executeCmd.UpdateRecord();
                while(executeCmd.TableNextRow())
                {
                    string sAxisBuffer = "";
                    executeCmd.GetAsString("buffer", ref sAxisBuffer);
                    axisInfo = JsonConvert.DeserializeObject<PBIMRevitAxisInfo>(sAxisBuffer);                    
                }

                executeCmd.Dispose();
            }
            standBaseOpr.Close();
            return true;
        }

        /// <summary>
        /// Closes the shared connection; both Init methods already close it when they succeed.
        /// </summary>
        public void Dispose()
        {
            if(standBaseOpr!=null)
            {
                standBaseOpr.Close();
            }
        }
    }
}
