/*
 * Declares an empty public class with no fields or methods.
 */
namespace VeldeVo.General.MFCDll
{
    using ATL;
    using System.Runtime.CompilerServices;

    public class CPmLogSendExe
    {
    }
}
