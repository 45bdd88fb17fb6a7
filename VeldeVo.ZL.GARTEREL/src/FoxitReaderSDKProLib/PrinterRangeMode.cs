/*
 * Declares a COM interop enum with a fixed GUID and type identifier; its four values, 0 through 3,
 * pick a print range.
 */
using System.Runtime.InteropServices;

namespace FoxitReaderSDKProLib
{
    [Guid("EF92E74E-50A9-4B91-965E-3C7B3B974E96")]
    [TypeIdentifier("5434c5ad-533f-4ce7-87d8-4f7edd33f78a", "FoxitReaderSDKProLib.PrinterRangeMode")]
    public enum PrinterRangeMode
    {
        PRINT_RANGE_ALL = 0,
        PRINT_RANGE_CURRENT_VIEW = 1,
        PRINT_RANGE_CURRENT_PAGE = 2,
        PRINT_RANGE_SELECTED = 3
    }
}
