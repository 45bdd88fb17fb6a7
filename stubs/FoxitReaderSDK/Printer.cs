// Stand-in for the Foxit PDF reader ActiveX control's printer object: keeps the print settings and counts the quiet print jobs; no printer is driven.
namespace FoxitReaderSDKProLib
{
    public enum PrinterRangeMode
    {
        PRINT_RANGE_ALL = 0,
        PRINT_RANGE_CURRENT_VIEW = 1,
        PRINT_RANGE_CURRENT_PAGE = 2,
        PRINT_RANGE_SELECTED = 3
    }

    public class FoxitPrinter
    {
        public bool AutoCenter { get; set; }

        public bool AutoRotate { get; set; }

        public PrinterRangeMode PrinterRangeMode { get; set; }

        public int numOfCopies { get; set; }

        public string printerName { get; set; }

        /// <summary>Quiet print jobs sent so far, each of numOfCopies copies.</summary>
        public int QuietJobs { get; private set; }

        public void PrintQuiet()
        {
            QuietJobs++;
        }
    }
}
