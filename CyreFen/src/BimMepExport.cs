using System;
using System.Diagnostics;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using VeldeVo.Common.Controls.ProgressBar;
using VeldeVo.Common.Controls.RevitMethod;
using VeldeVo.MainModel.EntData;

namespace CyreFen
{
    public class BimMepExport : CToolCmd
    {
        public BimMepExport(ExternalCommandData revit) : base(revit)
        {
        }

        protected override bool Analyse()
        {
            return true;
        }

        /// <summary>
        /// Returns false when family type mapping fails, the dialog is cancelled or an exception
        /// occurs, and true otherwise.
        /// </summary>
        protected override bool DoUI()
        {
            try
            {
                Forms.MepExportFrm exportForm = new Forms.MepExportFrm(m_revit);
                if (!exportForm.FamilyTypeMaping(null, null))
                {
                    return false;
                }
                if (exportForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                FenleVio.EorrShowFrm errorForm = new FenleVio.EorrShowFrm(m_app);
                RevitHandle owner = new RevitHandle(Process.GetCurrentProcess().MainWindowHandle);
                errorForm.IsShowErrorTextOnly = false;
                // The error list is shown modeless and owned by Revit's main window, so it stays
                // open after the command returns; without a main window it is shown unowned.
                errorForm.Show(owner.Handle == IntPtr.Zero ? null : owner);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                // The progress display is closed on every exit path, including early returns and
                // exceptions.
                ProgressBarUtils.Instance.CloseProgressInfo();
            }
        }

        protected override void Reset()
        {
        }
    }
}
