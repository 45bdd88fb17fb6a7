/*
 * Matches each QDDE record to the swl records of the same element, sets its Swl_Quantity and
 * subQuantity, then rewrites the records with decimal handles and saves them through
 * IReportInfoService. The constructor indexes the swl records by Handle and then CalitemName, and
 * InsertQdde needs that index for its first loop. InsertQdde opens the CBimTjReportOpr export
 * session first, because GetXmtz reads from it while records are copied. It resets and releases
 * the session only after both save calls. The output records come from a join with the floor list,
 * plus a second pass over components whose comtype is 904.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VeldeVo.PMCivilProject.SlCalc;
using VeldeVo.Common.CommonClass;
using VeldeVo.MainModel.Service;
using VeldeVo.MepProject.Service;
using VeldeVo.MainModel.EntData.CalcModel;
using VeldeVo.MepProject.EntData;
namespace FenleVio.QDDE
{
   /// <summary>
   /// 查询模板数据持久化到数据库
   /// </summary>
   public class ProcClass
   {
       List<PmExportQDDEData> exportQddeDatas = null;
       List<PmExportQDDEData> exportswlDatas = null;
       List<PmExportFloor> pmExportFloors = null;
       IReportInfoService iReportInfoService = null;
       /// <summary>
       /// Swl records grouped by Handle, then by CalitemName; built in the constructor by
       /// TransExportSwlData.
       /// </summary>
       Dictionary<string, Dictionary<string, List<PmExportQDDEData>>> exportswlDatasDic = null;
       /// <summary>
       /// Rule table held only during the first loop of InsertQdde and cleared right after it.
       /// </summary>
       DataTable sysData = null;
       Autodesk.Revit.DB.Document doc = null;
       public ProcClass(List<PmExportQDDEData> qddeDatas, List<PmExportQDDEData> swlDatas, List<PmExportFloor> pmfloors, IReportInfoService reportInfoService, Autodesk.Revit.DB.Document mdoc)
        {
            doc = mdoc;
            exportQddeDatas = qddeDatas;
            exportswlDatas = swlDatas;
            pmExportFloors = pmfloors;
            iReportInfoService = reportInfoService;
            // The index is built once here, so the InsertQdde loop only does dictionary lookups
            // per record.
            TransExportSwlData(exportswlDatas);
       } 
        /// <summary>
        /// 插入表
        /// </summary>
       public void InsertQdde()
       {
           // Must precede every GetXmtz call below; the matching release is the last step of this
           // method.
           VeldeVo.PMCivilProject.SlCalc.CBimTjReportOpr.InitExportForPBim(
                        ConfigPathManager.GetCurProjectDB(doc));

           ISysdataInfoService iSysdataInfoService = MainModelServerFactory.GetSysDataDB(ConfigPathManager.SysdataDBBase);
           sysData = iSysdataInfoService.GetSwlComCalcRuleData();
           foreach (PmExportQDDEData cubeQddeData in exportQddeDatas)
           {
               TimeLog.Instance().Start("ForeachexportQddeDatas");
               // The rule key is ComType's text followed by the first two characters of Calitemid;
               // "0415" contributes "04". A Calitemid shorter than two characters makes Substring
               // throw.
               string strRules = cubeQddeData.ComType + cubeQddeData.Calitemid.Substring(0, 2);
               VeldeVo.MainModel.EntData.SwlComCalcRuleData swlComCalcRuleData = iSysdataInfoService.GetSwlComCalcRuleDataOfParmId(sysData, strRules);
               if (null != swlComCalcRuleData)
               {
                   // The rule's CalcProject is the CalitemName under which the matching swl
                   // records were grouped.
                   string SwlComCalcRule = swlComCalcRuleData.CalcProject;
                   Dictionary<string, List<PmExportQDDEData>> cubeExportSwlDataDic;
                   List<PmExportQDDEData> cubeExportswlDatas;
                   if (exportswlDatasDic.TryGetValue(cubeQddeData.Handle, out cubeExportSwlDataDic))
                   {
                       if (cubeExportSwlDataDic.TryGetValue(SwlComCalcRule, out cubeExportswlDatas))
                       {
                           // Only the first swl record's Quantity is taken when several share the
                           // same handle and calc item.
                           if (null != cubeExportswlDatas && cubeExportswlDatas.Count > 0)
                               cubeQddeData.Swl_Quantity = cubeExportswlDatas[0].Quantity;
                       }
                   }
                   // Runs whenever a rule is found, even with no swl match, in which case
                   // Swl_Quantity keeps the value the record already had; Quantity 10 and
                   // Swl_Quantity 4 give 6.
                   cubeQddeData.subQuantity = cubeQddeData.Quantity - cubeQddeData.Swl_Quantity;
               }
               TimeLog.Instance().End("ForeachexportQddeDatas");
           }
           sysData = null;
           TimeLog.Instance().Start("ProcClassDealData");


           // The QDDE Handle is read as hexadecimal and compared as a decimal string, so "1A"
           // matches a floor Handle of "26". Records with no floor match are dropped, and each
           // extra match yields another copy. A non-hex handle makes Convert.ToInt32 throw.
           List<PmExportQDDEData> qddeswlDatas = (from qdde in exportQddeDatas
                              join eleF in pmExportFloors on Convert.ToInt32(qdde.Handle, 16).ToString() equals eleF.Handle
                              select new PmExportQDDEData
                              {
                                  Calitemid = qdde.Calitemid,
                                  CalitemName = qdde.CalitemName,
                                  ComId = (eleF.Handle == null) ? qdde.ComId : eleF.ComId,
                                  FamilyName = qdde.FamilyName,
                                  Handle = eleF.Handle,
                                  MainMode = qdde.MainMode,
                                  Positions = qdde.Positions,
                                  QDDECode = qdde.QDDECode,
                                  QDDEName = qdde.QDDEName,
                                  Quantity = qdde.Quantity,
                                  Swl_Quantity = qdde.Swl_Quantity,
                                  subQuantity = qdde.subQuantity,
                                  Unit = qdde.Unit,
                                  WorkSeg = qdde.WorkSeg,
                                  XMTZ = GetXmtz(qdde)
                              }).ToList();
           // Ids of exported components whose comtype is 904.
           List<int> ComponentsComIdList = iReportInfoService.GetExportComponentsFromPbim().Where(p => p.comtype == 904).Select(p => p.id).ToList();

           // Filters the original records, which still carry hexadecimal handles, not the joined
           // copies.
           List<PmExportQDDEData> reportqddeswlDatas = exportQddeDatas.Where(p => ComponentsComIdList.Contains(p.ComId)).ToList();


           List<PmExportGjindexinfo> pmExportGjindexinfos = iReportInfoService.GetExportGjindexinfoFromPbim();
           int gjIndexInfoId = 0;

           foreach (PmExportQDDEData cubeQddeData in reportqddeswlDatas)
           {

               // Looked up by the decimal form of the handle; the first match supplies the ComId,
               // otherwise the record keeps its own.
               PmExportGjindexinfo cubePmExportGjindexinfo = 
                   pmExportGjindexinfos.Where(p => 
                       p.handle == Convert.ToInt32(cubeQddeData.Handle, 16).ToString()).FirstOrDefault();
               if (null != cubePmExportGjindexinfo)
                   gjIndexInfoId = cubePmExportGjindexinfo.comid;
               else
                   gjIndexInfoId = cubeQddeData.ComId;
               // Appended after the join results, so a record can appear once from the join and
               // again here.
               qddeswlDatas.Add(new PmExportQDDEData
               {
                   Calitemid = cubeQddeData.Calitemid,
                   CalitemName = cubeQddeData.CalitemName,
                   ComId = gjIndexInfoId,
                   FamilyName = cubeQddeData.FamilyName,
                   Handle = Convert.ToInt32(cubeQddeData.Handle, 16).ToString(),
                   MainMode = cubeQddeData.MainMode,
                   Positions = cubeQddeData.Positions,
                   QDDECode = cubeQddeData.QDDECode,
                   QDDEName = cubeQddeData.QDDEName,
                   Quantity = cubeQddeData.Quantity,
                   Swl_Quantity = cubeQddeData.Swl_Quantity,
                   subQuantity = cubeQddeData.subQuantity,
                   Unit = cubeQddeData.Unit,
                   WorkSeg = cubeQddeData.WorkSeg,
                   XMTZ = GetXmtz(cubeQddeData)
               });

           }
           TimeLog.Instance().End("ProcClassDealData");
           TimeLog.Instance().Start("InsertData");
           VeldeVo.MainModel.Service.IProjectInfoService iProjectInfoservice = MainModelServerFactory.GetProjectDB(doc);
           // Both save calls receive separate copies of the same combined list.
           iReportInfoService.SaveQDDEResultDataForTrans(qddeswlDatas.ToList(), iProjectInfoservice.GetCalcItemNameTable());

           iReportInfoService.SaveSWLResultDataForTrans(qddeswlDatas.ToList());

           TimeLog.Instance().End("InsertData");

           // Closes the export session opened at the start of InsertQdde, after all XMTZ values
           // have been read.
           CBimTjReportOpr.ReSetbNeedXmtz();
           CBimTjReportOpr.ReleaseDataExportForPBim();
       }

       /// <summary>
       /// Returns an empty string when GetXmtzValue leaves the ref value unchanged; relies on the
       /// export session being open.
       /// </summary>
       private static string GetXmtz(PmExportQDDEData qddeData)
       {
           string xmtz = "";
           CBimTjReportOpr.GetXmtzValue(qddeData.ComId, qddeData.Handle, qddeData.Calitemid, ref xmtz);
           return xmtz;
       }

       //将revit模板数据转换后存储
       private void TransExportSwlData(List<PmExportQDDEData> exportswlDatas)
       {
           // Records with the same Handle and CalitemName share one list in input order. A null
           // Handle or CalitemName makes the Dictionary calls throw ArgumentNullException.
           exportswlDatasDic = new Dictionary<string, Dictionary<string, List<PmExportQDDEData>>>();
           string revitHnadle = string.Empty;
           string CalitemName = string.Empty;
           foreach (PmExportQDDEData qddeData in exportswlDatas)
           {
                revitHnadle = qddeData.Handle;
                CalitemName = qddeData.CalitemName;
               Dictionary<string, List<PmExportQDDEData>> CalitemDataDic;
               List<PmExportQDDEData> CalitemDatas;
               if (exportswlDatasDic.TryGetValue(revitHnadle, out CalitemDataDic))
               {
                   if (CalitemDataDic.TryGetValue(CalitemName, out CalitemDatas))
                   {
                       CalitemDatas.Add(qddeData);
                   }
                   else
                   {
                       CalitemDataDic.Add(CalitemName, new List<PmExportQDDEData>() { qddeData });
                   }
               }
               else
               {
                   Dictionary<string, List<PmExportQDDEData>> newDic = new Dictionary<string, List<PmExportQDDEData>>();
                   newDic.Add(CalitemName, new List<PmExportQDDEData>() { qddeData });
                   exportswlDatasDic.Add(revitHnadle, newDic);
               }
           }

       }

   }
}
