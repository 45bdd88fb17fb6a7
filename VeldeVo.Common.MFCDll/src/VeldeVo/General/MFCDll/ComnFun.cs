/*
 * Turns a native string handle into a managed string: an empty handle gives string.Empty,
 * otherwise new string copies characters up to the first null.
 */
using ATL;

namespace VeldeVo.General.MFCDll
{
    class ComnFun
    {
        public static unsafe string ChangeStr(NativeStringHandle* str)
        {
            if (Module1.bool__thiscall_CSimpleStringT__IsEmpty_void_((NativeStringData*)str))
            {
                return string.Empty;
            }
            return new string(Module1.char_ptr__thiscall_CSimpleStringT__GetString_void_((NativeStringData*)str));
        }
    }
}
