/*
 * Exports the active Revit document through a custom export context into an output file, and for a
 * family document also collects material names and measures one placed instance's surface area and
 * volume into two data tables. Execute and DoRfaExport follow one path: delete any existing output
 * file, start a transaction, get or create a 3D view through GetRevit3dView, run a CustomExporter
 * over that view with a prepared context, then roll the transaction back so view edits made for
 * the export are not kept. ExecuteAutoScoreRfa calls DoRfaExport first and goes on only when it
 * succeeds. FaliureProcessor and DialogBoxShowing are handlers for Revit failure-processing and
 * dialog events that clear warnings, resolve errors and answer known task dialogs.
 */
#region namespace
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using VeldeVo.Common.CommonClass;
using VeldeVo.Common.RevitClass;
using VeldeVo.Common.RevitClass.CommonRevitClass;
using VeldeVo.Common.RevitClass.Utils;
using VeldeVo.ImportExport;
using VeldeVo.ImportExport.Management.RevitExport;
using VeldeVo.ImportExport.PmInterface;
using PmOutPutEnt3d;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using ProjectAutoScore.AutoScore;
using Newtonsoft.Json;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System.Windows.Forms;
#endregion

namespace ProjectAutoScore
{
    /// <summary>
    /// Has no fields, so every method works only from its arguments and the document it is given.
    /// </summary>
    class PBimAutoOutPut
    {
        #region 三维视图导出rvt
        /// <summary>
        /// Finds a 3D view type id from the type parameter of the first non-template View3D, or
        /// else from the first ViewFamilyType of the ThreeDimensional family. It returns true on
        /// both paths; when no such type exists, First throws rather than returning false.
        /// </summary>
        protected Boolean GetView3dTemple(Document doc, ref ElementId ViewTypeId)
        {
                FilteredElementCollector findcollect = new FilteredElementCollector(doc);
                List<Element> fview3d = findcollect.WherePasses(new ElementClassFilter(typeof(View3D))).ToElements().ToList();
                Element view3d = null;
                for (int i = 0; i < fview3d.Count; i++)
                {
                    if (! (fview3d[i] as View3D).IsTemplate)
                    {
                        view3d = fview3d[i];
                        break;
                    }
                }
                if (view3d != null)
                {
                    // The element's type parameter holds the ViewFamilyType id that
                    // View3D.CreateIsometric needs.
                    ViewTypeId = doc.GetElement(view3d.Id).get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM).AsElementId();
                    return true;
                }
                //只有模板，创建一个
                ViewTypeId = new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)).ToElements().ToList().First(p => (p as ViewFamilyType).ViewFamily == ViewFamily.ThreeDimensional).Id;

                return true;

        }
        /// <summary>
        /// Matches the name exactly, so "{3D}" and "{3d}" are separate lookups. The view is
        /// accepted only if it is not a template and shows model categories; on false, view3d keeps
        /// the value it came in with.
        /// </summary>
        protected Boolean Get3dViewByName(string sViewName, List<Element> viewList, ref View3D view3d)
        {
            int inx = viewList.FindIndex(p => p.Name == sViewName);
            if( -1 != inx)
            {
                // The list is expected to hold only View3D elements; these casts assume that.
                if (!(viewList[inx] as View3D).IsTemplate &&
                    !(viewList[inx] as View3D).AreModelCategoriesHidden )
                {
                    view3d = viewList[inx] as View3D;
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Chooses a view in this order: the active view if it is 3D, then the names "{三维}", "{3D}"
        /// and "{3d}", then any non-template view showing model categories, and last a newly
        /// created isometric view. It then sets fine detail, realistic style and coordination
        /// discipline. Callers start a transaction before calling, since creating a view and
        /// changing these properties edit the document.
        /// </summary>
        protected Boolean GetRevit3dView(UIDocument uidoc, ref View3D view3d)
        {
            Document doc = uidoc.Document;
            FilteredElementCollector findcollect = new FilteredElementCollector(doc);
            //从三维视图中选第一个不是模板名称
            List<Element> fview3d = findcollect.WherePasses(new ElementClassFilter(typeof(View3D))).ToElements().ToList();
            // The active 3D view is taken as it is, without the template and hidden-category
            // checks the other candidates get.
            view3d = doc.ActiveView as View3D;
            if (view3d == null)
            {
                bool bFind = false;
                bFind = Get3dViewByName("{三维}", fview3d, ref view3d);
                if( !bFind )
                {
                    bFind = Get3dViewByName("{3D}", fview3d, ref view3d);
                }
                if (!bFind)
                {
                    bFind = Get3dViewByName("{3d}", fview3d, ref view3d);
                }
                // Get3dViewByName assigns only on success, so testing view3d here agrees with
                // bFind.
                if (view3d == null)
                {
                    //find   no title 
                    for (int i = 0; i < fview3d.Count; i++)
                    {
                        if (!(fview3d[i] as View3D).IsTemplate && !(fview3d[i] as View3D).AreModelCategoriesHidden)
                        {
                            view3d = fview3d[i] as View3D;
                            break;
                        }
                    }
                }
                if (view3d == null)
                {
                    //没有找到，手动创建一个
                    ElementId ViewTypeId = null;
                    if (!this.GetView3dTemple(doc, ref ViewTypeId))
                    {
                        string sInfo = "没有找到当前三维视图或默认三维视图";
                        PMOutPutInterface.OutPutLog(new StringBuilder(sInfo));
                        return false;
                    }
                    // The new view lives inside the caller's transaction; both callers roll it
                    // back, so the view is not kept.
                    view3d = View3D.CreateIsometric(doc, ViewTypeId);

					// Turns on every category whose visibility the new view can control, so the
					// exporter meets all model elements rather than only the defaults of the view
					// type.
					foreach (Category cat in doc.Settings.Categories)
					{
						if (cat.get_AllowsVisibilityControl(view3d))
						{
							cat.set_Visible(view3d, true);
						}
					}
                }
            }
            PMOutPutInterface.OutPutLog(new StringBuilder("ViewCreate End"));
            // Each setting is applied only where the view reports it can be changed; all three
            // changes are undone with the caller's rollback.
            if (view3d.CanModifyDetailLevel())
            {
                view3d.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
            }
            if (view3d.CanModifyDisplayStyle())
            {
                view3d.DisplayStyle = Autodesk.Revit.DB.DisplayStyle.Realistic;
            }
            if (view3d.CanModifyViewDiscipline())
            {
                view3d.Discipline = Autodesk.Revit.DB.ViewDiscipline.Coordination;
            }


            return true;
        }

        /// <summary>
        /// Returns false when the old output file can't be deleted, no view is found, the exporter
        /// throws, or the context reports that nothing was exported; true only after a full export.
        /// Uses CPMModelExportForRfaFile as the export context.
        /// </summary>
        protected bool DoRfaExport( UIApplication uiapp ,string sPBIMFilePath )
        {
            string sInfo;
            #region 1.先删除pbim文件，没打开
            try
            {
                //删除已经生成过的模型文件,后面会判断模型文件是否生成
                string PBIMFileName = sPBIMFilePath.ToString();
                // A delete failure, such as a locked file, aborts before the document is touched.
                if (File.Exists(PBIMFileName))
                {
                    //文件已经生成。
                    File.Delete(PBIMFileName);
                }
            }
            catch (Exception)
            {
                sInfo = "删除和生成的pbim文件同名文件失败";
                PMOutPutInterface.OutPutLog(new StringBuilder(sInfo));
                return false;
            }
            #endregion

            UIDocument uidoc = uiapp.ActiveUIDocument;
            Document doc = uidoc.Document;

            Transaction Trans_Ent = new Transaction(doc, "revit");
            try
            {
                // The transaction must be open before GetRevit3dView, which may create a view and
                // change its settings.
                Trans_Ent.Start();
                #region 2.文件转换
                sInfo = "";

                #region  3. 取得或创建三维视图
             
                View3D view3d = null;
                if (!GetRevit3dView(uidoc, ref view3d))
                {
                    return false;
                }
                #endregion

                CPMModelExportForRfaFile customeExportContext_pbim = new CPMModelExportForRfaFile();
                customeExportContext_pbim.uiApp = uiapp;
                customeExportContext_pbim.m_view3d = view3d;
                //赋值数据
                customeExportContext_pbim.SetData(doc, sPBIMFilePath.ToString(), true, 2, "", false,false);

                CustomExporter exporter = new CustomExporter(doc,
                         (IExportContext)customeExportContext_pbim);
                // Geometric objects are not sent to the context, and an error on one element does
                // not stop the export of the rest.
                exporter.IncludeGeometricObjects = false;
                exporter.ShouldStopOnError = false;
                if (null != view3d)
                {
                    try
                    {
                        PMOutPutInterface.OutPutLog(new StringBuilder("Export Begin"));
                        // Drives the context's callbacks over every element visible in view3d.
                        exporter.Export(view3d);
                        PMOutPutInterface.OutPutLog(new StringBuilder("Execute end"));
                    }
                    catch (Exception e)
                    {
                        //出现异常的可能原因：将图元放在了临时的DB.Group里面。
                        sInfo = e.Message;
                        PMOutPutInterface.OutPutLog(new StringBuilder(sInfo));
                        //新开的线程，不能使用MessageBox函数。
                        PMOutPutInterface.FinishOutPut();
                        // Rolls back the view edits before leaving, so a failed export leaves the
                        // document as it was.
                        Trans_Ent.RollBack();                        
                        return false;
                    }
                }
                else
                {
                    sInfo = "没有找到当前三维视图或默认三维视图";
                    PMOutPutInterface.OutPutLog(new StringBuilder(sInfo));
                    return false;
                }
                PMOutPutInterface.FinishOutPut();
                // HasShowEnt is read from the context after the export; an export that produced no
                // visible entity counts as failure.
                if (!customeExportContext_pbim.HasShowEnt)
                {
                    sInfo = "当前三维视图或默认三维视图中没有三维实体.";
                    PMOutPutInterface.OutPutLog(new StringBuilder(sInfo));
                    PMOutPutInterface.FinishOutPut();
                    Trans_Ent.RollBack();
                    return false;
                }
                // Even on success the rollback is needed; it undoes only document changes made for
                // the export.
                Trans_Ent.RollBack();
                #endregion
            }
            finally
            { 
                // The finally block disposes the transaction on every return path, including the
                // early returns that skip RollBack.
                if( null!=Trans_Ent )
                {
                    Trans_Ent.Dispose();
                }
            }
            return true;
        }
        #endregion

        #region 获取默认标高
        /// <summary>
        /// 获取当前文件种的第一个标高
        /// </summary>
        /// <param name="projectDoc"></param>
        protected Autodesk.Revit.DB.Level GetFirstLevel(Document projectDoc)
        {


            // Returns the first level in collector order, or null when the document has none; the
            // cast guard skips anything that is not a Level.
            FilteredElementCollector collector = new FilteredElementCollector(projectDoc);
            ICollection<Element> levels = collector.OfClass(typeof(Level)).ToElements();
            foreach (Element e in levels)
            {
                Level level = e as Level;
                if (null != level) return level;
            }
            return null;
        }

        #endregion
        #region 获取放置实体的默认族类型
        /// <summary>
        /// 获取一个可以使用的族
        /// </summary>
        /// <param name="projectDoc"></param>
        /// <param name="tempFmaily"></param>
        /// <returns></returns>
        protected Autodesk.Revit.DB.FamilySymbol GetFirstFamilySybol(Document projectDoc, Autodesk.Revit.DB.Family tempFmaily)
        {
            
            // First throws when the family has no symbols. The id is resolved in projectDoc, so
            // the family must belong to that document; the cast gives null if the element there is
            // not a FamilySymbol.
            return projectDoc.GetElement(tempFmaily.GetFamilySymbolIds().First()) as FamilySymbol;
        }
        #endregion
        #region 26.05脚本提供的导出汽车模型工具
        /// <summary>
        /// 26.05脚本提供的导出汽车模型工具
        /// </summary>
        /// <param name="uiapp">当前打开的文件句柄</param>
        /// <param name="sPBIMFilePath">指定的输出文件</param>
        /// <returns>返回0表示成功，返回1表示失败</returns>
        public int ExecuteAutoScoreRfa(UIApplication uiapp, string sPBIMFilePath,ref List<string> strMaterialList)
        {
            // Returns 1 at once when the export fails, so the tables below are written only after
            // a successful export.
            if (!DoRfaExport(uiapp, sPBIMFilePath))
            {
                return 1;
            }
            /*2016-8-8
             * 1）取出导出的族文档中的材料信息
             * 2）新建族文档，创建和现有文档中相同的族元素
             * 3）计算表面积和体积
             */
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Document doc = uidoc.Document;
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // The filter is inverted, so the collector yields element instances and leaves out
            // element types.
            collector.WherePasses(new ElementIsElementTypeFilter(true));
            IList<Element> eleList = collector.ToElements();

            strMaterialList = new List<string>();
            for ( int iEle = 0; iEle < eleList.Count; iEle++ )
            {
                // Elements that have no geometry give null here and are skipped.
                GeometryElement geoEle = eleList[iEle].get_Geometry(new Options());
                if (geoEle is null == false)
                {
                    double dVolume = 0.0;
                    foreach( GeometryObject solid  in geoEle )
                    {
                        if( solid is Solid )
                        {
                            Solid solidTemp = solid as Solid;
                            // Only positive volumes are added: solids of 0.5 and 0 give a sum of
                            // 0.5.
                            if( solidTemp.Volume > 0 )
                            {
                                dVolume += solidTemp.Volume;
                            }
                        }
                    }
                    // Elements whose summed solid volume is 0.001 or less (internal units) are
                    // ignored, as are elements that have no parameter with this name.
                    if( dVolume > 0.001 && eleList[iEle].GetParameters("材质").Any() )
                    {
                        // Uses the first parameter with that name and its displayed value string.
                        // Duplicates are dropped and first-seen order kept: values A, B, A give
                        // the list [A, B].
                        string sMaterialName = eleList[iEle].GetParameters("材质").First().AsValueString();
                        if( !strMaterialList.Contains( sMaterialName ) )
                        {
                            strMaterialList.Add(sMaterialName);
                        }
                    }
                }
            }// <== 读完模型文件中的所有材质，完成
            
            // Builds a new project from the template under the current path's parent folder, in a
            // folder named after the running Revit version.
            Document fmaildDoc = uiapp.Application.NewProjectDocument(  ApplicationPath.GetParentPathOfCurrent + string.Format(@"\Template\{0}\SystemFamilyTamplate.rte",RevitVerUtil.RevitVersion()));
            // Loads the active document, which must be a family document for this call, into the
            // new project; the returned Family belongs to fmaildDoc.
            Family fmaily = doc.LoadFamily(fmaildDoc);
            {

                double dSurfaceArea_inCm = 0;
                double dVolume_inCm = 0;
                Transaction Trans_1 = new Transaction(fmaildDoc, "revit");
                try
                {
                    Trans_1.Start();
                    FamilyInstance famInst = null;
                    FamilySymbol famSymbol = GetFirstFamilySybol(fmaildDoc, fmaily);
                    // A symbol must be active before an instance of it can be placed.
                    famSymbol.Activate();
                    try
                    {
                        // Tries point-based placement at the origin on the first level; if that
                        // overload throws, the family is placed along a line from (0,0,0) to
                        // (1000,0,0) in internal units instead.
                        famInst = fmaildDoc.Create.NewFamilyInstance(new XYZ(0, 0, 0), famSymbol, GetFirstLevel(fmaildDoc), Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                    }
                    catch (Exception )
                    {
                        famInst = fmaildDoc.Create.NewFamilyInstance(Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1000, 0, 0)), famSymbol, GetFirstLevel(fmaildDoc), Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                    }
                    // Regenerates so the new instance has geometry before its solids are read.
                    fmaildDoc.Regenerate();
                    if (null != famInst)
                    {

                        List<Solid> listSolids = CommonRevitClass.RevitCommon.GetElementSolids(famInst);
                        foreach (var solidItem in listSolids)
                        {
                            // Sums area and volume over all solids of the instance; the values
                            // stay in Revit internal units, with no conversion here.
                            dSurfaceArea_inCm += solidItem.SurfaceArea;
                            dVolume_inCm += solidItem.Volume;
                        }
                    }
                    // The rollback discards the placed instance; the sums already held in local
                    // variables are kept.
                    Trans_1.RollBack();
                }
                finally
                {
                    if (null != Trans_1)
                    {
                        Trans_1.Dispose();
                    }
                }
                // Closes the temporary project without saving it.
                fmaildDoc.Close(false);
                // Writes one row of volume, surface area and the section "rfa" into a table at the
                // output path; a failed table creation returns 1, and Dispose runs on both paths.
                ScoreRfaDataCtrl DC = new ScoreRfaDataCtrl(sPBIMFilePath);
                if( false == DC.CreateTable(sPBIMFilePath))
                {
                    DC.Dispose();
                    return 1;
                }
                string sSection = "rfa";
                DC.AddData(dVolume_inCm, dSurfaceArea_inCm, sSection);
                DC.Dispose();

                /*** 2016-11-7 */
                RfaMaterialDataCtrl m_DC_materiallist = new RfaMaterialDataCtrl(sPBIMFilePath);
                if (false == m_DC_materiallist.CreateTable(sPBIMFilePath))
                {
                    m_DC_materiallist.Dispose();
                    return 1;
                }
                m_DC_materiallist.AddData(strMaterialList);
                m_DC_materiallist.Dispose();
                return 0;
            }
        }
        #endregion

        #region 导出的方法
        /// <summary>
        /// Returns 0 on success and 1 on failure. sErrInfo holds a message on most failures but
        /// stays empty when GetRevit3dView fails. The context is an AutoSourceExport, and
        /// showDelgate is handed to it for progress reporting.
        /// </summary>
        public int Execute(UIApplication uiapp, string sPBIMFilePath, ref string sErrInfo, PmOutPutEnt3d.CPMModelExport.DoShowProcess_Delegate showDelgate)
        {
            PMOutPutInterface.OutPutLog(new StringBuilder("Execute begin"));

             #region 1.先删除pbim文件，没打开
            try
            {
                //删除已经生成过的模型文件,后面会判断模型文件是否生成
                string PBIMFileName = sPBIMFilePath.ToString();
                if (File.Exists(PBIMFileName))
                {
                    //文件已经生成。
                    File.Delete(PBIMFileName);
                }
            }
            catch (Exception)
            {
                sErrInfo = "删除和生成的pbim文件同名文件失败";
                PMOutPutInterface.OutPutLog(new StringBuilder(sErrInfo));
                return 1;
            }
            #endregion

            #region 2. 打开Revit文件，获取打开的件名及文档
            UIDocument uidoc = null;
            Document doc = null;
            uidoc = uiapp.ActiveUIDocument;
            // A null ActiveUIDocument means no document is open, so the export stops here.
            if (null == uiapp || null == uidoc)
            {
                sErrInfo = "0:文件打开失败,检查是否是有效的revit文件";
                PMOutPutInterface.OutPutLog(new StringBuilder(sErrInfo));
                return 1;
            }
            doc = uidoc.Document;
            #endregion



            GC.Collect();
            Transaction Trans_Ent = new Transaction(doc, "revit");
            try
            {
                Trans_Ent.Start();
                #region 2.文件转换
                sErrInfo = "";

                #region  3. 取得或创建三维视图
                View3D view3d = null;
                if (!GetRevit3dView(uidoc, ref view3d))
                {
                    return 1;
                }
                #endregion

                CPMModelExport customeExportContext_pbim = new AutoSourceExport();
                customeExportContext_pbim.m_ShowProcessDelegate = showDelgate;
                customeExportContext_pbim.uiApp = uiapp;
                customeExportContext_pbim.m_view3d = view3d;

                //赋值数据
                customeExportContext_pbim.SetData(doc, sPBIMFilePath.ToString(), true, 2, "", false, false);

                // When DataIni fails, BuildFloorInfo gets a null buffer and a size of 0. Floor
                // information is built before the export runs.
                Export_Axis axisexport = new Export_Axis(doc);
                byte[] detailparmBuff = null;
                int iSize = 0;
                if (axisexport.DataIni())
                {
                    axisexport.GetDetailParmMap(ref detailparmBuff, ref iSize);
                }
                customeExportContext_pbim.BuildFloorInfo(doc, detailparmBuff, iSize);

                CustomExporter exporter = new CustomExporter(doc,
                         (IExportContext)customeExportContext_pbim);
                exporter.IncludeGeometricObjects = false;
                exporter.ShouldStopOnError = false;
                if (null != view3d)
                {
                    try
                    {
                        //在这里强制关闭剖面框
                        if (view3d.IsSectionBoxActive)
                        {
                            // With the section box off, elements outside the box are exported too;
                            // the rollback restores the box afterwards.
                            view3d.IsSectionBoxActive = false;
                        }
                        // Regenerates so the view reflects the change before the export reads it.
                        doc.Regenerate();
                    }
                    catch
                    {
                        PMOutPutInterface.OutPutLog(new StringBuilder("设置阶段过滤器为无：失败"));
                    }
                    try
                    {
                        PMOutPutInterface.OutPutLog(new StringBuilder("Export Begin"));
                        exporter.Export(view3d);
                        PMOutPutInterface.OutPutLog(new StringBuilder("Execute end"));
                    }
                    catch (Exception e)
                    {
                        //出现异常的可能原因：将图元放在了临时的DB.Group里面。
                        sErrInfo = e.Message;
                        PMOutPutInterface.OutPutLog(new StringBuilder(sErrInfo));
                        //新开的线程，不能使用MessageBox函数。
                        PMOutPutInterface.FinishOutPut();
                        Trans_Ent.RollBack();
                        return 1;
                    }
                }
                else
                {
                    sErrInfo = "没有找到当前三维视图或默认三维视图";
                    PMOutPutInterface.OutPutLog(new StringBuilder(sErrInfo));
                    return 1;
                }
                PMOutPutInterface.FinishOutPut();
                // Discards the section box change and any view created or edited; unlike
                // DoRfaExport, success here does not depend on how many entities were exported.
                Trans_Ent.RollBack();
                #endregion
            }
            finally
            {
                if( null != Trans_Ent)
                {
                    Trans_Ent.Dispose();
                }
            }
            return 0;
        }
        #endregion

        #region 3.0.0.0128 设置rvt文档无报警，排除警告
        /// <summary>
        /// 删除警告，解决错误
        /// </summary>
        void FaliureProcessor(object sender, Autodesk.Revit.DB.Events.FailuresProcessingEventArgs e)
        {

            // Warnings are deleted and processing continues. Errors are resolved with their
            // default resolutions and the commit goes on. Any other severity, or an exception
            // while handling, ends with Continue.
            FailuresAccessor fa = e.GetFailuresAccessor();
            //失败严重级别
            FailureSeverity fseverity = fa.GetSeverity();
            try
            {
                if (fseverity == FailureSeverity.Warning)
                {
                    //2.处理警告
                    fa.DeleteAllWarnings();
                }
                else if (fseverity == FailureSeverity.Error)
                {
                    List<FailureMessageAccessor> listSingleMessage = fa.GetFailureMessages().ToList();
                    fa.ResolveFailures(listSingleMessage);
                    // The early return keeps the Continue result below from overriding
                    // ProceedWithCommit.
                    e.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
                    return;
                }
            }
            catch (Exception ex)
            {
                PmOutPutEnt3d.PMOutPutInterface.OutPutLog(new StringBuilder(ex.Message.ToString()));
            }
            e.SetProcessingResult(FailureProcessingResult.Continue);

        }
        #endregion


        #region 3.3.0.31581
        /// <summary>
        /// 主要处理警告框架作用
        /// </summary>
        private void DialogBoxShowing(object sender, DialogBoxShowingEventArgs e)
        {
            // Only task dialogs are handled; any other dialog, or a task dialog whose id is not
            // listed, is left for Revit to show.
            TaskDialogShowingEventArgs tse = e as TaskDialogShowingEventArgs;

            if (tse != null)
            {
                bool flag = false;
                int result = 0;
                if (tse.DialogId.Equals("TaskDialog_Update_Resources"))
                {
                    flag = true;
                    result = 1001;
                }
                else if (tse.DialogId.Equals("TaskDialog_Unresolved_References"))
                {
                    flag = true;
                    result = 1002;
                }
                else if (tse.DialogId.Equals("TaskDialog_Missing_Third_Party_Updaters"))
                { 
                    // The plural and singular updater dialog ids are matched separately and both
                    // receive 1002.
                    flag = true;
                    result = 1002;
                }
                else if (tse.DialogId.Equals("TaskDialog_Missing_Third_Party_Updater"))
                {
                    //转换文件问题
                    flag = true;
                    result = 1002;
                }
                else if (tse.DialogId.Equals("TaskDialog_Local_Changes_Not_Synchronized_With_Central"))
                {//转换文件问题
                    flag = true;
                    result = 1002;
                }
                else if (tse.DialogId.Equals("TaskDialog_Default_Family_Template_File_Invalid"))
                {//打开族失败
                    flag = true;
                    result = 8;
                }

                if (flag)
                {
                    // The result code is passed to OverrideResult as it stands, which answers the
                    // dialog without user input.
                    tse.OverrideResult(result);
                }
            }

        }
        #endregion

    }
}
