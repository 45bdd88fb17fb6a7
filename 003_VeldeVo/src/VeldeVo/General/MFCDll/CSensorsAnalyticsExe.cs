namespace VeldeVo.General.MFCDll
{
    using ATL;
    using System.Runtime.CompilerServices;

    public class CSensorsAnalyticsExe
    {
        /// <summary>
        /// Static pass-through to the native release; it holds no managed state.
        /// </summary>
        public static void Release()
        {
            Module1.void___cdecl__CSensorsAnalyticsExe_Release_0();
        }
    }
}
