/*
 * Converts a native CPmStr to a .NET string, returning an empty string when the native string is
 * empty.
 */
using VeldeVo.Common.MFCDll;
using VeldeVo.General.MFCDll;
using ATL;


namespace VeldeVo.Common.MFCDll
{
    class ComnFun
    {
        public ComnFun()
        {
        }

        unsafe public static string ChangeStr(CPmStr* str)
        {
            if (str->IsEmpty())
                return string.Empty;

            return new string(str->GetString());
        }
    }
}
