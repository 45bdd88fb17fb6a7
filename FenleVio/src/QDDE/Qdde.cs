/*
 * Exports bill-of-quantities and quota data from the active Revit document into the database file
 * named by the caller, using three static entry points. ExportQdde rebuilds the file's trans table
 * and joins per-level quota rows with the export-floor settings stored in the same file.
 * ExportTJQdde does the same for civil data, handing the rows to ProcClass for insertion, and then
 * writes Gjjminfo5D rows matched to those floor settings by handle. ExportQDDECompairsonData saves
 * comparison rows only when any exist. The three methods share no state and need no particular
 * calling order.
 */
using FenleVio.QDDE;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.Common.CommonClass;
using VeldeVo.Common.Controls.ProgressBar;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.EntData.CalcModel;
using VeldeVo.MainModel.EntData.Civil5D;
using VeldeVo.MainModel.Service;
using VeldeVo.MainModel.Service.IService;
using VeldeVo.MepProject.ControlService;
using VeldeVo.MepProject.ControlService.IControlService;
using VeldeVo.MepProject.EntData;
using VeldeVo.MepProject.Service;
using Autodesk.Revit.UI;
using System;

namespace FenleVio.QDDE
{
    /// <summary>
    /// 导出定额规则
    /// </summary>
    public class Qdde
    {
        /// <summary>
        /// 导出清单
        /// </summary>
        /// <param name="filename">清单文件名称</param>
        /// <param name="uiApp">Revit程序</param>
        public static void ExportQdde(string filename,UIApplication uiApp)
        {
            // Any exception is passed on to the caller below, and the timer blocks from that point
            // on are never closed.
            try
            {
                TimeLog.Instance().Start("AZExprotQdde");
                IOterDBService otherService = MainModelServerFactory.GetOterDB(filename);
                // The value "3" is passed as is to the other-database service before the trans
                // table is rebuilt.
                otherService.ModifiyProjectCodeAppId("3");
                //首先重新生成*.mdb中的trans表以及对应的索引。
                otherService.CreateTransValue();
                MepControlServiceFactory mepService = new MepControlServiceFactory(uiApp);
                List<LevelData> listLevels = mepService.ILevelCS.GetFloorInfoes(true).OrderBy(x => x.ElevationOfGround).ToList();
                VeldeVo.MepProject.Service.IProjectInfoService projectInfoService = DBServiceFactory.GetProjectDB(uiApp.ActiveUIDocument.Document);
                List<PmComType> listComType = projectInfoService.GetPmComType();
                if (listLevels.Count > 0 && listComType.Count > 0)
                {
                    //3：添加“正在导出数据请稍候”进度条
                    ProgressBarUtils.Instance.SetProgressPos("正在导出清单定额数据，请稍候...");
                    // 导出定额规则数据
                    IReportInfoService reportInfoService = DBServiceFactory.GetReportDB(filename);
                    // 得到PmExportFloorSet表数据（打印及导出层的设置）
                    List<PmExportFloor> listPmExportFloor = reportInfoService.GetPmExportFloorData();
                    //2：查出数据库所需的全部数据，重新组织数据结构之后存储
                    IReportCalculationControlService iReportCalculation = MepControlServiceFactory.GetInstance(uiApp).IReportCalculationCS;
                    TimeLog.Instance().Start("AZSelectQDDEData");
                    // Only component types whose Level is not 0 take part in the query; their
                    // TypeCode values filter the rows together with the level ids.
                    List<PmExportQDDEData> listAllDate = iReportCalculation.GetExportQDDEData(listLevels.Select(x => x.Id).ToList(),
                    listComType.FindAll(x => x.Level != 0).Select(x => x.TypeCode).ToList());
                    TimeLog.Instance().End("AZSelectQDDEData");
                    //1：不区分的导出所有可导的层
                    TimeLog.Instance().Start("AZQDDESelect");
                    List<PmExportQDDEData> listExportQDDEData = new List<PmExportQDDEData>();
                    // This is a nested loop over floor settings and data rows, so its cost is
                    // their product. For example, settings with handles A and B and data rows with
                    // handles A, A and C yield two rows: the C row is dropped. A handle repeated
                    // across settings produces duplicate output rows.
                    foreach (var item in listPmExportFloor)
                    {
                        foreach (var qddeData in listAllDate)
                        {
                            //对handle的判断 避免系统层没有handle为空
                            if (qddeData.Handle == item.Handle)
                            {
                                PmExportQDDEData exportQDDEData = new PmExportQDDEData()
                                {
                                    Handle = qddeData.Handle,
                                    ComId = (item.Handle == null) ? qddeData.ComId : item.ComId,
                                    Calitemid = qddeData.Calitemid,
                                    CalitemName = qddeData.CalitemName,
                                    FamilyName = qddeData.FamilyName,
                                    MainMode = qddeData.MainMode,
                                    Positions = qddeData.Positions,
                                    QDDECode = qddeData.QDDECode,
                                    QDDEName = qddeData.QDDEName,
                                    Quantity = qddeData.Quantity,
                                    Unit = qddeData.Unit,
                                    WorkSeg = qddeData.WorkSeg,
                                    XMTZ = qddeData.XMTZ,
                                };
                                listExportQDDEData.Add(exportQDDEData);
                            }
                        }
                    }
                    TimeLog.Instance().Start("AZSaveData");
                    VeldeVo.MainModel.Service.IProjectInfoService projectInfoServiceMainModel = MainModelServerFactory.GetProjectDB(uiApp.ActiveUIDocument.Document);
                    // The calc item name table from the project database is passed along with the
                    // rows for the save.
                    reportInfoService.SaveQDDEResultDataForTrans(listExportQDDEData, projectInfoServiceMainModel.GetCalcItemNameTable());
                    listExportQDDEData.Clear();
                    TimeLog.Instance().End("AZSaveData");
                    TimeLog.Instance().End("AZQDDESelect");
                }
                TimeLog.Instance().End("AZExprotQdde");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 导出土建定额
        /// </summary>
        /// <param name="filename">清单库文件名</param>
        /// <param name="uiApp">Revit程序</param>
        public static void ExportTJQdde(string filename, UIApplication uiApp)
        {
            //数据库访问服务 土建定额
            IOterDBService ghServicemeTJQDDE = MainModelServerFactory.GetOterDB(filename); //图元构建时 土建qdde

            //首先重新生成*.mdb中的trans表以及对应的索引
            ghServicemeTJQDDE.CreateTransValue();

            //定义进度条 进度Show
            ProgressBarUtils.Instance.SetProgressPos("正在导出清单定额数据，请稍候...");

            //数据库访问 清单库
            IReportInfoService reportInfoService = DBServiceFactory.GetReportDB(filename);                  //土建reportInfo表

            // 得到PmExportFloorSet表数据（打印及导出层的设置）
            List<PmExportFloor> listPmExportFloor = reportInfoService.GetPmExportFloorData();//获取导出层的设置

            VeldeVo.MainModel.Service.IProjectInfoService projectInfoService = MainModelServerFactory.GetProjectDB(uiApp.ActiveUIDocument.Document);   //建立服务

            //得到GH
            TimeLog.Instance().Start("TJ从数据库中获取数据");
            List<PmExportQDDEData> listPMExportQDDEData = new List<PmExportQDDEData>();
            VeldeVo.MepProject.Service.IProjectInfoService qdSjkprojectInfoService = DBServiceFactory.GetProjectDB(uiApp.ActiveUIDocument.Document);
            if (PmWorksegFamilyData.Worksegs.Count > 0 && qdSjkprojectInfoService.GetSgdresultCount() > 0)
            {
                //这里是施工段表有数据的情况
                listPMExportQDDEData = projectInfoService.GetPmExportSGDResultData();
            }
            //这里是施工段表没有数据的情况或者没有计算（施工段）
            else
            {
                listPMExportQDDEData = projectInfoService.GetPmExportQDDEData();
            }
            //水喷淋头特殊处理
            List<PmExportQDDEData> swlData = projectInfoService.GetPmExportSWLData();
            TimeLog.Instance().End("TJ从数据库中获取数据");

            TimeLog.Instance().Start("执行清单定额数据");
            // ProcClass receives both row lists, the floor settings, the report service and the
            // document, and InsertQdde performs the actual insertion.
            ProcClass pcClass = new ProcClass(listPMExportQDDEData, swlData, listPmExportFloor, reportInfoService, uiApp.ActiveUIDocument.Document);
            pcClass.InsertQdde();
            TimeLog.Instance().End("执行清单定额数据");

            //得到5DGJJminfo土建数据表
            TimeLog.Instance().Start("TJGetGJjminfo5D");
            List<Gjjminfo5D> GJjminfoList = projectInfoService.GetGjjminfo();   //IGjjminfo
            var exportGjjminfo = from qdde in GJjminfoList
                       join eleF in listPmExportFloor
                           on System.Convert.ToInt32(qdde.Cadhandle, 16).ToString() equals eleF.Handle
                       select new Gjjminfo5D
                       {
                           // After a match, the stored Cadhandle becomes the floor setting's
                           // decimal handle rather than the original hexadecimal text.
                           Cadhandle = (eleF.Handle == null) ? qdde.Cadhandle : eleF.Handle,
                           Comid = (eleF.Handle == null) ? qdde.Comid : eleF.ComId,
                           //当结果为“-0”时，改为“0”
                           Dibg = (qdde.Dibg == "-0") ? "0" : qdde.Dibg,
                           Dingbg = (qdde.Dingbg == "-0") ? "0" : qdde.Dingbg,
                           Floorid = qdde.Floorid,
                       };
            TimeLog.Instance().End("TJGetGJjminfo5D");

            ghServicemeTJQDDE.SaveGjjminfo5D(exportGjjminfo.ToList());    //ISaveGjjminfo
        }

        public static void ExportQDDECompairsonData(string filename, UIApplication uiApp)
        {
            //－－－－－－－－－－添加定额对比计算数据保存－－－－－－－－－
            VeldeVo.CivilProject.ControlService.ControlService.QDDEFileComparisonControlSerive qdderesultcommpare = new VeldeVo.CivilProject.ControlService.ControlService.QDDEFileComparisonControlSerive(uiApp);
            //3：添加“正在导出数据请稍候”进度条
            ProgressBarUtils.Instance.SetProgressPos("正在导出清单定额对比数据，请稍候...");
            // Unlike the other two exports, this path does not rebuild the trans table before
            // saving.
            List<PmComparisonQDDEData> listComparisonQDDEData = qdderesultcommpare.GetComparisonQDDEDataS();
            // The report database is opened only when there are comparison rows to save; a null or
            // empty result leaves the file untouched.
            if (listComparisonQDDEData != null && listComparisonQDDEData.Count > 0)
            {
                IReportInfoService reportInfoService = DBServiceFactory.GetReportDB(filename);
                reportInfoService.SaveQDDEComparisonDataForTrans(listComparisonQDDEData);
            }
        }
    }
}
