using System;
using System.Runtime.InteropServices;

namespace ATL
{
    /// <summary>
    /// The 8-byte slot holds a NUL-terminated UTF-16 buffer from NativeModule, or 0 for an empty
    /// string.
    /// </summary>
    public unsafe partial struct CPmStr
    {
        private static void NativeAssign(CPmStr* A_0, CPmStr* A_1)
        {
            // The copy is taken before A_0's buffer is freed, so assigning a string to itself works.
            Int64 copy = A_1->IsEmpty() ? 0 : (Int64)Marshal.StringToHGlobalUni(new string(A_1->GetString()));
            NativeDestruct(A_0);
            A_0->ptr = copy;
        }

        private static void NativeDestruct(CPmStr* A_0)
        {
            NativeModule.FreeMemory((void*)A_0->ptr);
            A_0->ptr = 0;
        }

        public bool IsEmpty()
        {
            return ptr == 0 || *(char*)ptr == '\0';
        }

        public char* GetString()
        {
            return (char*)ptr;
        }
    }
}
