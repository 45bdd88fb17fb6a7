/*
 * Runs as a Revit external command with manual transactions. It stores the Revit application in a
 * static field and passes the parent folder of the system data path to RevitExportFrm. That form
 * is shown modally only after its FamilyTypeMaping check passes, and an OK result opens
 * EorrShowFrm as a modeless window.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using VeldeVo.MainModel.Service;
using VeldeVo.MepProject.Service;
using VeldeVo.MainModel.EntData.CalcModel;
using VeldeVo.MepProject.EntData;
using VeldeVo.Common.CommonClass;
using FenleVio;
using FenleVio.Common;
using VeldeVo.Common.Controls.ProgressBar;
namespace FenleVio.Main
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class RevitExportUI : IExternalCommand
    {
        /// <summary>
        /// Backing field for StaticLog; static, so a single logger is shared by every command
        /// instance.
        /// </summary>
        private static LogClass log;
        private RevitExportFrm exportfrm;
        public static LogClass StaticLog{
            get{
                if(null==log)
                {
                    log = new LogClass(@"C:\PMLOG");
                }
                return log;
            }
        }
        public static Autodesk.Revit.ApplicationServices.Application application;
        public Autodesk.Revit.UI.Result Execute(
           Autodesk.Revit.UI.ExternalCommandData commandData,
           ref string message,
           Autodesk.Revit.DB.ElementSet elements)
        {
            // Overwritten on every Execute, so the static field holds the application of the
            // latest run.
            application = commandData.Application.Application;
            string path;
            FenleVio.Common.Unit.GetSysDataPath(out path);
            string httpResoure = path;
            // The out parameter replaces the copy of path, so the form receives the parent folder
            // of the system data path.
            FenleVio.Common.Unit.GetParentPath(out httpResoure, path);

            try
            {
                exportfrm = new RevitExportFrm(commandData, httpResoure);
                // When this check returns false, the dialog is never shown and the command still
                // reports success.
                if (exportfrm.FamilyTypeMaping(null, null))
                {
                    if (exportfrm.ShowDialog() == DialogResult.OK)
                    {
                        EorrShowFrm eorrShowFrm = new EorrShowFrm(commandData.Application);
                        eorrShowFrm.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            finally {

                //关闭进度条
                ProgressBarUtils.Instance.CloseProgressInfo();
            }
            // Exceptions are reported to Revit as a failure above, and the progress bar is
            // always closed.
            return Autodesk.Revit.UI.Result.Succeeded;
  
        }
    }
}
