/*
 * Gives managed code an eight-byte native string handle type; Assign and Reset pass their raw
 * pointers unchanged to Module1 routines without a null check, so callers must supply valid
 * handles.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
    internal unsafe struct NativeStringHandle
    {
        private long data;

        public static void Assign(NativeStringHandle* target, NativeStringHandle* source)
        {
            Module1.CString__operator_assign(target, source);
        }

        public static void Reset(NativeStringHandle* handle)
        {
            Module1.void__thiscall_CString__CString___void_Z(handle);
        }
    }
}
