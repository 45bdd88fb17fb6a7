/*
 * Declares handler signatures for PDF export progress and finish events.
 */
namespace VeldeVo.ZL.Bussiness.PDFCreator
{
    public delegate void OnPDFExportFinishHandler(object sender, OnPDFExportFinishEventArgs e);

    public delegate void OnPDFExportHandler(object sender, OnPDFExportEventArgs e);
}
