/*
 * Drives Revit's CustomExporter to write a PBIM file, either from a project (Execute) or from a
 * family document that is also measured for scoring (ExecuteAutoScoreRfa). Both paths delete any
 * existing output file, start a transaction, pick or create a 3D view with GetRevit3dView, hand it
 * to an export context and run the export. The transaction is then rolled back, so views created
 * or changed for the export are not kept. Progress and errors go through
 * PMOutPutInterface.OutPutLog, and FinishOutPut follows each export run. The two handlers at the
 * end answer Revit failures and task dialogs without user input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PmOutPutEnt3d;
using VeldeVo.Common.CommonClass;
using VeldeVo.ImportExport.Management.RevitExport;

namespace ProjectAutoScore
{
    class PBimAutoOutPut
    {
        /// <summary>
        /// Finds a type id for creating a 3D view. It prefers the type of the first non-template
        /// View3D, read from its ELEM_TYPE_PARAM parameter. Without one, it takes the first
        /// ViewFamilyType of the ThreeDimensional family. Both paths return true, and First throws
        /// InvalidOperationException when no such type exists.
        /// </summary>
        protected Boolean GetView3dTemple(Document doc, ref ElementId ViewTypeId)
        {
            List<Element> viewElements =
                new FilteredElementCollector(doc).WherePasses(new ElementClassFilter(typeof(Autodesk.Revit.DB.View3D))).ToElements().ToList();
            Element v = null;
            for (int ii = 0; ii < viewElements.Count; ii++)
            {
                if (!(viewElements[ii] as View).IsTemplate)
                {
                    v = viewElements[ii];
                    break;
                }
            }
            if (null != v)
            {
                ViewTypeId = doc.GetElement(v.Id).get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM).AsElementId();
                return true;
            }

            ViewTypeId = (new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ViewFamilyType)).ToElements().ToList().
                First(p => (p as Autodesk.Revit.DB.ViewFamilyType).ViewFamily == Autodesk.Revit.DB.ViewFamily.ThreeDimensional)).Id;
            return true;
        }

        /// <summary>
        /// Takes only the first view whose Name equals sViewName exactly, and accepts it only if it
        /// is not a template and its model categories are not hidden. A later view with the same
        /// name is never tried. The list must hold View3D elements, since the cast is used
        /// unchecked. view3d is untouched when false is returned.
        /// </summary>
        protected bool Get3dViewByName(string sViewName,List<Element> viewList,ref View3D view3d)
        {
            int iIndex = viewList.FindIndex(p => p.Name == sViewName);
            if (-1 != iIndex)
            {
                if (!(viewList[iIndex] as View3D).IsTemplate && !(viewList[iIndex] as View3D).AreModelCategoriesHidden)
                {
                    view3d = viewList[iIndex] as View3D;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Chooses the view in this order: the active view if it is 3D, then the views named
        /// "{三维}", "{3D}" and "{3d}", then the first non-template View3D with model categories
        /// shown, and finally a new isometric view. Because it may create and modify elements, the
        /// caller must already have started a transaction.
        /// </summary>
        protected Boolean GetRevit3dView(UIDocument uidoc, ref View3D view3d)
        {
            Document doc = uidoc.Document;
            List<Element> viewElements =
               new FilteredElementCollector(doc).WherePasses(new ElementClassFilter(typeof(Autodesk.Revit.DB.View3D))).ToElements().ToList();
            view3d = doc.ActiveView as View3D;
            if (null == view3d)
            {
                // Each later name is tried only while the earlier ones failed. Since view3d is set
                // only on success, it is still null after three misses.
                bool bHasGet = Get3dViewByName("{三维}", viewElements, ref view3d);
                if(!bHasGet)
                {
                    bHasGet = Get3dViewByName("{3D}", viewElements, ref view3d);
                }
                if (!bHasGet)
                {
                    bHasGet = Get3dViewByName("{3d}", viewElements, ref view3d);
                }

                if(null == view3d)
                {
                    for (int ii =  0; ii<viewElements.Count;ii++)
                    {
                        if (!(viewElements[ii] as View3D).IsTemplate &&
                            !(viewElements[ii] as View3D).AreModelCategoriesHidden)
                        {
                            view3d = viewElements[ii] as View3D;
                            break;
                        }
                    }
                }

                if (null == view3d)
                {
                    ElementId viewTypeId = null;
                    if (!GetView3dTemple(doc, ref viewTypeId))
                    {
                        PMOutPutInterface.OutPutLog(new StringBuilder("没有找到当前三维视图或默认三维视图"));
                        return false;
                    }
                    // The new view gets every category that allows visibility control switched on,
                    // so no category is hidden from the export.
                    view3d = View3D.CreateIsometric(doc, viewTypeId);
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
            // Each setting is changed only where the view permits it. On an existing view, the
            // change lasts only until the caller rolls back.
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
        /// Returns true only when the export ran and the CPMModelExportForRfaFile context reported
        /// at least one shown entity through HasShowEnt.
        /// </summary>
        protected Boolean DoRfaExport(UIApplication uiapp, string sPBIMFilePath)
        {
            // 检测指定路径的文件是否存在，若存在则删除，若无法删除则返回文件无法生成。
            try
            {
                string sExpFileName = sPBIMFilePath.ToString();
                if (System.IO.File.Exists(sExpFileName))
                {
                    // If an existing file cannot be deleted, the method returns false before any
                    // export work starts.
                    System.IO.File.Delete(sExpFileName);
                }
            }
            catch (Exception)
            {
                PMOutPutInterface.OutPutLog(new StringBuilder("删除和生成的pbim文件同名文件失败"));
                return false;
            }

            UIDocument uidoc = uiapp.ActiveUIDocument;
            Document doc = uidoc.Document;
            // The transaction lets GetRevit3dView create or change a view. It is rolled back even
            // on success, so the document keeps no changes.
            using (Transaction transaction = new Transaction(doc, "revit"))
            {
                transaction.Start();
                View3D view3d = null;
                if (!GetRevit3dView(uidoc,ref view3d))
                {
                    return false;
                }
                CPMModelExportForRfaFile ex = new CPMModelExportForRfaFile();
                ex.uiApp = uiapp;
                ex.m_view3d = view3d;
                ex.SetData(doc, sPBIMFilePath.ToString(), true, 2, "",false,false);
                CustomExporter exporter = new CustomExporter(doc, ex);
                // Face and curve output is left out, and ShouldStopOnError set to false keeps the
                // export going past errors in individual elements.
                exporter.IncludeGeometricObjects = false;
                exporter.ShouldStopOnError = false;
                if (null != view3d)
                {
                    try
                    {
                        PMOutPutInterface.OutPutLog(new StringBuilder("Export Begin"));
                        exporter.Export(view3d);
                        PMOutPutInterface.OutPutLog(new StringBuilder("Execute end"));
                    }
                    catch (Exception e)
                    {
                        PMOutPutInterface.OutPutLog(new StringBuilder(e.Message));
                        PMOutPutInterface.FinishOutPut();
                        transaction.RollBack();
                        return false;
                    }
                }
                else
                {
                    PMOutPutInterface.OutPutLog(new StringBuilder("没有找到当前三维视图或默认三维视图"));
                    return false;
                }
                PMOutPutInterface.FinishOutPut();
                // HasShowEnt is set by the export context. If the view showed no 3D entity, the
                // call fails even though the export itself finished.
                if (!ex.HasShowEnt)
                {
                    PMOutPutInterface.OutPutLog(new StringBuilder("当前三维视图或默认三维视图中没有三维实体."));
                    PMOutPutInterface.FinishOutPut();
                    transaction.RollBack();
                    return false;
                }
                transaction.RollBack();
            }
            return true;
        }

        /// <summary>
        /// Returns the first Level in collector order, not by elevation, or null when the document
        /// has none.
        /// </summary>
        protected Level GetFirstLevel(Document projectDoc)
        {
            FilteredElementCollector fec = new FilteredElementCollector(projectDoc);
            foreach (Element e in fec.OfClass(typeof(Level)).ToElements())
            {
                if (e as Level != null)
                {
                    return e as Level;
                }
            }
            return null;
        }

        /// <summary>
        /// First throws when the loaded family has no types.
        /// </summary>
        protected FamilySymbol GetFirstFamilySybol(Document projectDoc, Family tempFmaily)
        {
            return projectDoc.GetElement(tempFmaily.GetFamilySymbolIds().First()) as FamilySymbol;
        }

        /// <summary>
        /// Returns 1 when the export step fails or a score table can't be created. It returns 0
        /// otherwise.
        /// </summary>
        public int ExecuteAutoScoreRfa(UIApplication uiapp, string sPBIMFilePath, ref List<string> strMaterialList)
        {
            // A failed export stops here, so nothing is measured and no score table is written.
            if(! DoRfaExport(uiapp, sPBIMFilePath))
            {
                return 1;
            }
            Document doc = uiapp.ActiveUIDocument.Document;
            // ElementIsElementTypeFilter(true) inverts the test, so the collector yields every
            // non-type element, not only family instances.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            ElementIsElementTypeFilter filter = new ElementIsElementTypeFilter(true);
            collector.WherePasses(filter);
            IList<Element> familyInstances = collector.ToElements();

            // The caller's list is replaced rather than appended to, so on return it holds only
            // the names found here.
            strMaterialList = new List<string>();
            for (int ii = 0; ii < familyInstances.Count; ii++)
            {
                GeometryElement geomElem = familyInstances[ii].get_Geometry(new Autodesk.Revit.DB.Options());
                if (null == geomElem)
                    continue;

                // Only solids with positive volume are summed. An element whose total is 0.001 or
                // less in Revit internal units counts as bodiless and is skipped.
                Double dbSolidVolume = 0;
                foreach (GeometryObject geo in geomElem)
                {
                    if (geo is Autodesk.Revit.DB.Solid)
                    {
                        Autodesk.Revit.DB.Solid temSolid = geo as Autodesk.Revit.DB.Solid;
                        if (temSolid.Volume > 0)
                        {
                            dbSolidVolume += temSolid.Volume;
                        }
                    }
                }

                if (dbSolidVolume <= 0.001)
                    continue;


                // Elements with no parameter of this name are skipped. A null value string is
                // added once like any other name.
                Parameter matParam = familyInstances[ii].GetParameters("材质").FirstOrDefault();
                if (null == matParam)
                    continue;
                string MatName = matParam.AsValueString();
                if (!strMaterialList.Contains(MatName))
                {
                    strMaterialList.Add(MatName);
                }
            }
            // Opens a new project from SystemFamilyTamplate.rte, found in a Template subfolder
            // named for the running Revit version under the application's parent path. The family
            // is measured there as a placed instance.
            Document projectDoc = uiapp.Application.NewProjectDocument(ApplicationPath.GetParentPathOfCurrent +
                string.Format("\\Template\\{0}\\SystemFamilyTamplate.rte", VeldeVo.Common.RevitClass.Utils.RevitVerUtil.RevitVersion()));
            // Loads the active document into that project as a family, so doc must be a family
            // document at this point.
            Family tempFmaily = doc.LoadFamily(projectDoc);        
            Double dbArea = 0, dbVolume = 0;
            using (Transaction projectTransaction = new Transaction(projectDoc, "revit"))
            {
                projectTransaction.Start();
                FamilyInstance tempInstance = null;
                FamilySymbol tempFSymbol = GetFirstFamilySybol(projectDoc, tempFmaily);
                tempFSymbol.Activate();
                // Placement is first tried at the origin on the first level. If that throws, the
                // family is placed along a line from (0,0,0) to (1000,0,0) instead.
                try
                {
                    tempInstance = projectDoc.Create.NewFamilyInstance
	                    (new XYZ(0, 0, 0), tempFSymbol , GetFirstLevel(projectDoc), Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                }
                catch (Exception) {

                    tempInstance = projectDoc.Create.NewFamilyInstance(
                        Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1000,0,0)),
                        tempFSymbol , GetFirstLevel(projectDoc), Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                }

                // Regenerate is needed so the new instance has geometry before its solids are
                // read.
                projectDoc.Regenerate();
                if (null != tempInstance)
                {
                   // Area and volume are summed over all solids of the instance, so a family with
                   // two bodies reports their combined totals.
                   List<Autodesk.Revit.DB.Solid>  testsolids = VeldeVo.Common.RevitClass.CommonRevitClass.RevitCommon.GetElementSolids(tempInstance);
                   foreach (Autodesk.Revit.DB.Solid tRvtSolid in testsolids)
                   {
                       dbArea+= tRvtSolid.SurfaceArea;
                       dbVolume += tRvtSolid.Volume;
                   }
                }
                // Rolling back and closing without saving discard the temporary project; only the
                // two sums leave this block.
                projectTransaction.RollBack();
            }
            projectDoc.Close(false);
            // objRfaCtrl is disposed before each failure return as well as on success.
            AutoScore.ScoreRfaDataCtrl objRfaCtrl = new AutoScore.ScoreRfaDataCtrl(sPBIMFilePath);
            if (!objRfaCtrl.CreateScoreRfaTable(sPBIMFilePath))
            {
                objRfaCtrl.Dispose();
                return 1;
            }
            string strCreateUser = "rfa";
            objRfaCtrl.AddScoreRfaData(dbVolume, dbArea, strCreateUser);



            if (!objRfaCtrl.CreateRfaMaterialTable(sPBIMFilePath))
            {
                objRfaCtrl.Dispose();
                return 1;
            }

            objRfaCtrl.AddRfaMaterialData(strMaterialList);

            objRfaCtrl.Dispose();
            return 0;
        }

        /// <summary>
        /// Exports the active project through AutoSourceExport, adding axis and floor data. It
        /// returns 0 on success, or 1 with sErrInfo set on most failures. When GetRevit3dView
        /// fails, sErrInfo is left unchanged because that method only logs.
        /// </summary>
        public int Execute(UIApplication uiapp, string sPBIMFilePath, ref string sErrInfo, CPMModelExport.DoShowProcess_Delegate showDelgate)
        {
            PMOutPutInterface.OutPutLog(new StringBuilder("Execute begin"));
            string sDllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;

            // 检测指定路径的文件是否存在，若存在则删除，若无法删除则返回文件无法生成。
            try
            {
                string sExpFileName = sPBIMFilePath.ToString();
                if (System.IO.File.Exists(sExpFileName))
                {
                    System.IO.File.Delete(sExpFileName);
                }
            }
            catch (Exception)
            {
                sErrInfo = "删除和生成的pbim文件同名文件失败";
                PMOutPutInterface.OutPutLog(new StringBuilder(sErrInfo));
                return 1;
            }

            UIDocument uidoc = null;
            Document doc = null;
            uidoc = uiapp.ActiveUIDocument;
            // With no active document the export cannot start, so the message is both logged and
            // returned to the caller.
            if (null == uiapp || null == uidoc)
            {
                sErrInfo = "0:文件打开失败,检查是否是有效的revit文件";
                PMOutPutInterface.OutPutLog(new StringBuilder(sErrInfo));
                return 1;
            }
            doc = uidoc.Document;
			GC.Collect();
            using (Transaction tran = new Transaction(doc, "revit"))
            {
                tran.Start();
                View3D view3d = null;
                if (!GetRevit3dView(uidoc,ref view3d))
                {
                    return 1;
                }
                CPMModelExport modelExport = new AutoSourceExport();
                modelExport.m_ShowProcessDelegate = showDelgate;
                modelExport.uiApp = uiapp;
                modelExport.m_view3d = view3d;
                StringBuilder sb_IncludeElementSortType = new StringBuilder();
                modelExport.SetData(doc, sPBIMFilePath.ToString(), true, 2, "", false, false);


                Export_Axis axisExport = new Export_Axis(doc);
                byte[] bytes = null;
                int axisDataLength = 0;
                // If the axis data cannot be initialised, BuildFloorInfo receives a null byte
                // array and a length of 0.
                if (axisExport.DataIni())
                {
                    axisExport.GetDetailParmMap(ref bytes, ref axisDataLength);
                }
                modelExport.BuildFloorInfo(doc, bytes, axisDataLength);
                CustomExporter exporter = new CustomExporter(doc, modelExport);
                exporter.IncludeGeometricObjects = false;
                exporter.ShouldStopOnError = false;
                if (null != view3d)
                {
                    try
                    {
                        // An active section box would clip the export to its region, so it is
                        // switched off and the document is regenerated. A failure here is only
                        // logged, and the export still runs.
                        if (view3d.IsSectionBoxActive)
                        {
                            view3d.IsSectionBoxActive = false;
                        }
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
                        sErrInfo = e.Message;
                        PMOutPutInterface.OutPutLog(new StringBuilder(sErrInfo));
                        PMOutPutInterface.FinishOutPut();
                        tran.RollBack();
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
                // The rollback undoes the section box change and any view created or altered for
                // the export.
                tran.RollBack();
            }
            return 0;
        }


        /// <summary>
        /// Deletes warnings and returns Continue. For errors, it resolves all failure messages and
        /// returns ProceedWithCommit. Any other severity, or an exception while handling, is logged
        /// where it throws and ends with Continue.
        /// </summary>
        private void FaliureProcessor(object sender, Autodesk.Revit.DB.Events.FailuresProcessingEventArgs e)
        {
            FailuresAccessor acc = e.GetFailuresAccessor();

            FailureSeverity severity = acc.GetSeverity();
            try
            {
                if (severity == FailureSeverity.Warning)
                {
                    acc.DeleteAllWarnings();
                }
                else if (severity == FailureSeverity.Error)
                {
                    List<FailureMessageAccessor> failureMessageAccessors = acc.GetFailureMessages().ToList();

                    acc.ResolveFailures(failureMessageAccessors);
                    e.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
                    return;
                }

            }
            catch (Exception ex)
            {
                PMOutPutInterface.OutPutLog(new StringBuilder(ex.Message.ToString()));
            }

            e.SetProcessingResult(FailureProcessingResult.Continue);
        }

        private void DialogBoxShowing(object sender, Autodesk.Revit.UI.Events.DialogBoxShowingEventArgs e)
        {
            // Only task dialogs are handled; other dialog kinds pass through untouched.
            Autodesk.Revit.UI.Events.TaskDialogShowingEventArgs tde =
                e as Autodesk.Revit.UI.Events.TaskDialogShowingEventArgs;

            if (null != tde)
            {
                bool bDealDilog = false;
                int iResult = 0;
                // Each listed dialog id maps to a fixed result passed to OverrideResult, and any
                // unlisted id is left alone.
                if (tde.DialogId.Equals("TaskDialog_Update_Resources"))
                {
                    bDealDilog = true;
                    iResult = 1001;
                }
                else if (tde.DialogId.Equals("TaskDialog_Unresolved_References"))
                {
                    bDealDilog = true;
                    iResult = 1002;
                }
                else if(tde.DialogId.Equals("TaskDialog_Missing_Third_Party_Updaters"))
                {
                    bDealDilog = true;
                    iResult = 1002;
                }
                else if (tde.DialogId.Equals("TaskDialog_Missing_Third_Party_Updater"))
                {
                    bDealDilog = true;
                    iResult = 1002;
                }
                else if (tde.DialogId.Equals("TaskDialog_Local_Changes_Not_Synchronized_With_Central"))
                {
                    bDealDilog = true;
                    iResult = 1002;
                }
                else if (tde.DialogId.Equals("TaskDialog_Default_Family_Template_File_Invalid"))
                {
                    bDealDilog = true;
                    iResult = 8;
                }

                if (bDealDilog)
                {
                    tde.OverrideResult(iResult);
                }
            }
        }
    }
}
