/*
 * Loads an intermediate-level model database into the base PBIMDataInfo collections. It builds one
 * PBIMSimGJInfo per indexed element with type code and type name, and attaches each element's
 * chosen parameter values. It also collects the main type names and the optional score ratios.
 * Elements must load before parameters, since each parameter row is attached only to an element
 * already in SimGJInfoArr. Collections are appended to, not cleared, so an instance loads one
 * database once.
 */
using System;
using System.Linq;
using VeldeVo.ImportExport.Data.Data;
using ProjectAutoScore.AutoScore;


namespace ProjectAutoScore.RvtProject.IntermediateLevel
{
    class IntermediateDataInfo : PBIMDataInfo
    {
        public IntermediateDataInfo() : base()
        {
        }
        public override bool InitDataInfo(string sPBIMPath)
        {
            curPBIMPath = sPBIMPath;
            // A failed connect returns false before any collection is touched.
            if (!standBaseOpr.ConnectDb(true, sPBIMPath))
                return false;
            string Sql = "";
            CSQLTableCtrl gjIndexTable = null;
            // Joins each index row to its component and that component's type row, giving id,
            // comid, handle, type code and type name per element; the inner joins drop rows with
            // no matching component or type.
            standBaseOpr.GetSQLTableCtrl("select gjindexinfo.id gj_id,gjindexinfo.comid gj_comid,gjindexinfo.handle gj_handle,"+
"com_comtype gj_comtype,com_comtypename gj_comtypename from gjindexinfo " +
"inner join " +
"(select c.id com_comid, comt.comtype com_comtype, comt.name com_comtypename from components c inner join comtypeinfo comt on c.comtype=comt.comtype) as com on gjindexinfo.comid = com_comid", ref gjIndexTable);
            gjIndexTable.UpdateRecord();
            while (gjIndexTable.TableNextRow())
            {
                PBIMSimGJInfo gjInfoItem = new PBIMSimGJInfo();
                gjInfoItem.InitData(gjIndexTable);
                SimGJInfoArr.Add(gjInfoItem);
            }
            gjIndexTable.Dispose();
            Sql = "";
            CSQLTableCtrl gjParmIdTable = null;
            // Turns the six wanted parameter names into their ids. It builds a comma list such as
            // "5,9,12" for the next query's IN clause, plus a name-to-id map.
            standBaseOpr.GetSQLTableCtrl("select * from parmtextid where name in ('体积','面积','长度','钢筋保护层 - 顶面','总钢筋长度','MatName')", ref gjParmIdTable);
            gjParmIdTable.UpdateRecord();
            while (gjParmIdTable.TableNextRow())
            {
                if (Sql.Length > 0)
                {
                    Sql = Sql + ",";
                }
                int iId = 0;
                string strName = "";
                gjParmIdTable.GetAsInteger("id", ref iId);
                gjParmIdTable.GetAsString("name", ref strName);
                Sql = Sql + iId.ToString();

                this.DicParmtextNametoId.Add(strName, iId);
            }
            gjParmIdTable.Dispose();
            // Keeps only values of the chosen names, taking each value's text from parmtextId
            // through parmvalueid.
            string Sql1 = string.Format("select gjparminfo.gjid gj_id,gjparminfo.parmnameid gj_ParmName,parmtextId.name gj_ParmValue " +
                "from gjparminfo inner join parmtextId on gjparminfo.parmvalueid=parmtextId.id where gjparminfo.parmnameid in ({0})", Sql);
            CSQLTableCtrl gjParmTable = null;
            standBaseOpr.GetSQLTableCtrl(Sql1, ref gjParmTable);
            gjParmTable.UpdateRecord();
            while (gjParmTable.TableNextRow())
            {
                int iSimGjId = 0;
                gjParmTable.GetAsInteger("gj_id", ref iSimGjId);
                PBIMSimGJInfo simGJInfo = null;
                // Linear search per row, so cost grows with elements times parameter rows; rows
                // whose element id is not loaded are skipped.
                for (int i = 0; i < SimGJInfoArr.Count; i++)
                {
                    if (SimGJInfoArr[i].GJ_Id == iSimGjId)
                    {
                        simGJInfo = SimGJInfoArr[i];
                        break;
                    }
                }
                if (simGJInfo != null)
                {
                    simGJInfo.SetGJParm(gjParmTable);
                }
            }
            gjParmTable.Dispose();
            CSQLTableCtrl comtypeInfoTable = null;
            standBaseOpr.GetSQLTableCtrl("select * from comtypeinfo", ref comtypeInfoTable);
            comtypeInfoTable.UpdateRecord();
            while (comtypeInfoTable.TableNextRow())
            {
                int itemComtype = 0;
                string strItemName = "";
                comtypeInfoTable.GetAsInteger("comtype", ref itemComtype);
                comtypeInfoTable.GetAsString("name", ref strItemName);
                int iBitCount = Math.Abs(itemComtype).ToString().Length;
                int j = 0;
                // Keeps a type as a main type when dropping its leading digit leaves 0 or more
                // than 990000. For 7-digit codes, 3000000 leaves 0 and is kept, 3010000 leaves
                // 10000 and is not, and 3995000 leaves 995000 and is kept.
                j = itemComtype % (int)Math.Pow(10,iBitCount-1);
                if (j == 0|| j > 990000)
                {
                    DicComtypeToName.Add(itemComtype, strItemName);
                }
            }
            comtypeInfoTable.Dispose();
            // The ratio table is optional; without it DicRatioRule is left untouched.
            if (standBaseOpr.IsTableExsit("gjscoreratio"))
            {
                CSQLTableCtrl gjRatioTypeTable = null;
                standBaseOpr.GetSQLTableCtrl("select * from gjscoreratio", ref gjRatioTypeTable);
                gjRatioTypeTable.UpdateRecord();
                while (gjRatioTypeTable.TableNextRow())
                {
                    string strComName = "";
                    double strRatioVal = 0.0f;
                    gjRatioTypeTable.GetAsString("mainComTypeName", ref strComName);
                    gjRatioTypeTable.GetAsFloat("comTypeRatio", ref strRatioVal);
                    DicRatioRule.Add(strComName, strRatioVal);
                }
                gjRatioTypeTable.Dispose();
            }           
            standBaseOpr.Close();
            return true;
        }
    }
}
