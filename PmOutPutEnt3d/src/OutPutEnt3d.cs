/*
 * Exports a Revit document's 3D model by passing a CPMModelExport to Revit's CustomExporter. Each
 * DoOutPutEnt first finds the type of a non-template 3D view, then opens a transaction, uses the
 * active 3D view or creates an isometric one, sets fine detail and realistic display, configures
 * the exporter and runs it on that view. PMOutPutInterface.FinishOutPut is called after the export
 * and the transaction is then rolled back, so view changes made for the export are discarded. The
 * UIApplication overload also reads a flag from an INI file and swallows errors from the view
 * settings, the config read and the export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace PmOutPutEnt3d
{
    /// <summary>
    /// Wraps the Windows API call that copies one key of an INI file into a StringBuilder, writing
    /// the default there when the key is not found.
    /// </summary>
    public class ReadComfig
    {
        //声明INI文件的读函数 
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName,
            string lpDefault, System.Text.StringBuilder lpReturnedString, int nSize, string lpFileName);
    }

    public class OutPutEnt3d
    {
        /// <summary>
        /// Returns the type id of the first 3D view that is not a template. Returns false when the
        /// document has no such view.
        /// </summary>
        protected bool GetView3dTemple(Autodesk.Revit.DB.Document doc, ref Autodesk.Revit.DB.ElementId ViewTypeId)
        {
            // Takes the first View3D that is not a template; FirstOrDefault gives null when none
            // exists, which is the false case.
            Autodesk.Revit.DB.Element view3d = new Autodesk.Revit.DB.FilteredElementCollector(doc).WherePasses(
             new Autodesk.Revit.DB.ElementClassFilter(typeof(Autodesk.Revit.DB.View3D)))
             .WherePasses(new Autodesk.Revit.DB.ElementClassFilter(typeof(Autodesk.Revit.DB.View3D)))
             .FirstOrDefault(p => !(p as Autodesk.Revit.DB.View).IsTemplate);
            if (view3d == null)
            {
                return false;
            }
            Autodesk.Revit.DB.ElementId view3dId = view3d.Id;
            // The view's element type parameter gives its view family type id, which the callers
            // pass to View3D.CreateIsometric when the active view is not 3D.
            ViewTypeId = doc.GetElement(view3dId).get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ELEM_TYPE_PARAM).AsElementId();
            return true;
        }
        
        public bool DoOutPutEnt(Autodesk.Revit.DB.Document doc, CPMModelExport.DoShowProcess_Delegate showDelgate, string sPBimFilePath, ref string sErrInfo)
        {
            Autodesk.Revit.DB.ElementId ViewTypeId = null;
            if (!GetView3dTemple(doc,ref ViewTypeId))
            {
                sErrInfo = "Revit没有默认三维实体";
                return false;
            }
            // The transaction allows the view to be created and edited, and the rollback at the
            // end undoes those edits once the export has run.
            using (Autodesk.Revit.DB.Transaction oTransaction = new Autodesk.Revit.DB.Transaction(doc, "revit"))
            {
                oTransaction.Start();
                Autodesk.Revit.DB.View3D view = doc.ActiveView as Autodesk.Revit.DB.View3D;
                if (null == view)
                {
                    view = Autodesk.Revit.DB.View3D.CreateIsometric(doc, ViewTypeId);
                }
                // Fine detail and realistic style are set on the same view the exporter walks, so
                // the export runs with those settings.
                view.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
                view.DisplayStyle = Autodesk.Revit.DB.DisplayStyle.Realistic;
                CPMModelExport export3d = new CPMModelExport();
                export3d.m_ShowProcessDelegate = showDelgate;
                export3d.SetData(doc, sPBimFilePath, true, 2, "", false,true);
                Autodesk.Revit.DB.CustomExporter exporter = new Autodesk.Revit.DB.CustomExporter(doc, export3d);
                exporter.IncludeGeometricObjects = false;
                exporter.ShouldStopOnError = true;

                exporter.Export(view);

                // FinishOutPut runs after Export returns and before the rollback; if Export throws
                // in this overload, neither runs and the exception leaves the method.
                PMOutPutInterface.FinishOutPut();
                oTransaction.RollBack();
            }
            return true;
        }

        /// <summary>
        /// Follows the same steps as the Document overload, but takes the document from the active
        /// UI document and gives the exporter more context and an optional element id list.
        /// </summary>
        public bool DoOutPutEnt(Autodesk.Revit.UI.UIApplication uiApp, CPMModelExport.DoShowProcess_Delegate showDelgate, string sPBimFilePath, RevitComId revitComid, RevitComTypeOpr revitComtype, RevitFloorId revitFloor, ref string sErrInfo, List<int> elementIdList = null)
        {
            Autodesk.Revit.DB.Document doc = uiApp.ActiveUIDocument.Document;
            Autodesk.Revit.DB.ElementId ViewTypeId = null;
            if (!GetView3dTemple(doc, ref ViewTypeId))
            {
                sErrInfo = "Revit没有默认三维实体";
                return false;
            }
            using (Autodesk.Revit.DB.Transaction oTransaction = new Autodesk.Revit.DB.Transaction(doc, "revit"))
            {
                oTransaction.Start();
                Autodesk.Revit.DB.View3D view = doc.ActiveView as Autodesk.Revit.DB.View3D;
                if (null == view)
                {
                    view = Autodesk.Revit.DB.View3D.CreateIsometric(doc, ViewTypeId);
                }
                // Errors while setting detail level or display style are ignored, so the export
                // still runs with whatever settings the view already had.
                try
                {
                    view.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
                    view.DisplayStyle = Autodesk.Revit.DB.DisplayStyle.Realistic;
                }
                catch (Exception ex)
                {
                }
                CPMModelExport export3d = new CPMModelExport();
                // Stays false unless the config file exists and holds 1; the INI default of 1
                // applies only when the file exists but lacks the key, so a missing file gives
                // false.
                bool reMoreWall = false;
                try
                {
                    string executableLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    string dicPath = System.IO.Path.GetDirectoryName(executableLocation);
                    // The config folder sits two levels above this assembly's folder: for an
                    // assembly in X\a\b, the file read is X\config\config.ini.
                    System.IO.DirectoryInfo CivilRevit = new System.IO.DirectoryInfo(System.IO.Path.Combine(dicPath, "..\\..\\"));
                    string sConfigFile = System.IO.Path.Combine(CivilRevit.FullName, "config\\config.ini");

                    if (System.IO.File.Exists(sConfigFile))
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(1000);
                        ReadComfig.GetPrivateProfileString("OutPutEnt3d","Geometrytopology", "1", sb, 1000, sConfigFile);
                        // Any value other than 1 or 0 leaves the flag at false.
                        if (sb.ToString().Trim() == "1")
                        {
                            reMoreWall = true;
                        }
                        else if (sb.ToString().Trim() == "0")
                        {
                            reMoreWall = false;
                        }
                    }
                }
                catch
                { 
                }

                export3d.m_RevitComId = revitComid;
                export3d.m_RevitComTypeOpr = revitComtype;
                export3d.RevitFloorId = revitFloor;
                export3d.uiApp = uiApp;
                export3d.m_view3d = view;
                export3d.m_ShowProcessDelegate = showDelgate;
                // The element id list reaches SetData only when the caller supplied one; otherwise
                // SetData receives null.
                if (elementIdList == null)
                {
                    export3d.SetData(uiApp, sPBimFilePath, true, 2, "", false, null, reMoreWall);
                }
                else
                {
                    export3d.SetData(uiApp, sPBimFilePath, true, 2, "", false, elementIdList, reMoreWall);
                }
                Autodesk.Revit.DB.CustomExporter exporter = new Autodesk.Revit.DB.CustomExporter(doc, export3d);
                exporter.IncludeGeometricObjects = false;
                exporter.ShouldStopOnError = true;

                // An exception from Export is caught and dropped, so FinishOutPut and the rollback
                // still run and the method still returns true.
                try
                {
                    exporter.Export(view);
                }
                catch (System.Exception ex)
                {

                }

                PMOutPutInterface.FinishOutPut();
                oTransaction.RollBack();

            }

            // False comes back only when no non-template 3D view exists; export failures do not
            // change the result.
            return true;
        }
    }
}
