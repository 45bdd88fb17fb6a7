/*
 * Exports the active Revit document to the given target file in two stages. First it writes an
 * intermediate .pbim file in the target's directory, using CPMModelExport driven by a
 * CustomExporter over a 3D view. The active view is used when it is 3D; otherwise an isometric
 * view is created from the type of the first non-template 3D view. PMOutPutInterface.Dotranse then
 * converts the .pbim into the target file, and the intermediate file is deleted. The result is
 * true only when the conversion returns 0; otherwise the conversion's error text goes into
 * sErrInfo.
 */
using System;
using System.Linq;
using System.Text;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using VeldeVo.Common.CADCal;
using VeldeVo.Common.RevitClass;
using VeldeVo.MainModel.RevitControlService;
using System.IO;

namespace PmOutPutEnt3d.SkpExport
{
    /// <summary>
    /// 导出Pbim2.3的构件
    ///暂时用3.0的导出接口CPMModelExport 进行导出
    /// </summary>
    public class SkpExport
    {
        /// <summary>
        /// Takes the type of the first non-template 3D view; returns false when the document has
        /// none.
        /// </summary>
        protected bool GetView3dTemple(Document doc,ref ElementId ViewTypeId)
        {
            Element firstView = new FilteredElementCollector(doc).WherePasses(new ElementClassFilter(typeof(View3D)))
                .WherePasses(new ElementClassFilter(typeof(View3D))).Where(p => !(p as View).IsTemplate).FirstOrDefault();
            if (firstView == null)
                return false;
            ElementId viewId = firstView.Id;

            // SYMBOL_ID_PARAM holds the id of the view's type, which CreateIsometric needs.
            ViewTypeId = doc.GetElement(viewId).get_Parameter(BuiltInParameter.SYMBOL_ID_PARAM).AsElementId();

            return true;
        }

        public bool DoOutPutEnt(UIApplication uiApp, CPMModelExport.DoShowProcess_Delegate showDelgate, 
            string skpFileFullPath, 
            ref string sErrInfo)
        {
            // The temporary name is built from the current year, month, day, hour, minute and
            // second, and placed beside the target file.
            string tempProject = "tempfile" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + ".pbim";
            string dir = Path.GetDirectoryName(skpFileFullPath);
            //创建中间文件如：tempfile.pbim
            string pbimFile = Path.Combine(dir, tempProject);

            Document doc = uiApp.ActiveUIDocument.Document;

            //获取默认三维视图类型
            ElementId ViewTypeId = null;
            // Checked before the transaction opens, so a document with no non-template 3D view
            // fails with no changes made.
            if(!GetView3dTemple(doc, ref ViewTypeId))
            {
                sErrInfo = "Revit没有默认三维实体";
                return false;
            }

            // Creating a view and changing view settings need an open transaction. Nothing commits
            // it, so leaving the using block rolls these changes back.
            using (Transaction pTrans = new Transaction(doc, "revit"))
            {
                pTrans.Start();

                View3D view3D = doc.ActiveView as View3D;
                if (view3D == null)
                {
                    ElementId m_3DViewTypeId =ViewTypeId;

                    view3D = View3D.CreateIsometric(doc, m_3DViewTypeId);
                }
                // Failures while setting detail level or display style are ignored, and the export
                // goes ahead with the view's current settings.
                try
                {
                    view3D.DetailLevel = ViewDetailLevel.Fine;
                    view3D.DisplayStyle = DisplayStyle.FlatColors;
                }
                catch (Exception)
                {
                }

                //获取符合导出3dm文件的 pbim文件
                CPMModelExport pExportView = new CPMModelExport();
                pExportView.uiApp = uiApp;
                pExportView.m_view3d = view3D;
                pExportView.m_ShowProcessDelegate = showDelgate;
                pExportView.SetData(uiApp, pbimFile, false, 2, "", false, null, false);

                CustomExporter pExportContext = new CustomExporter(doc,pExportView);
                // With geometric objects turned off, the export context receives polymesh data
                // rather than geometry objects; ShouldStopOnError ends the export at the first
                // error in the context.
                pExportContext.IncludeGeometricObjects = false;
                pExportContext.ShouldStopOnError = true;
                pExportContext.Export(view3D);
                // Must run after Export and before Dotranse, so the .pbim output is finished
                // before the conversion reads it.
                PMOutPutInterface.FinishOutPut();

                StringBuilder sErrInfoB = new StringBuilder();
                //转化文件格式  pbim => skp 并删除中间文件
                int nRet = PMOutPutInterface.Dotranse(1, 2, new StringBuilder(pbimFile), new StringBuilder(skpFileFullPath), sErrInfoB);
                // The intermediate file is deleted whatever the conversion result, and errors from
                // the delete are ignored.
                try
                {
                    File.Delete(pbimFile);
                }
                catch
                { }

                // Zero from Dotranse means success; any other value returns false with the
                // collected error text.
                if (nRet == 0)
                    return true;

                sErrInfo = sErrInfoB.ToString();
                return false;
            }
        }
    }
}
