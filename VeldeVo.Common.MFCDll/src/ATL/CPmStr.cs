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
        private static void NativeAssign(CPmStr* target, CPmStr* source)
        {
            // The copy is taken before target's buffer is freed, so assigning a string to itself works.
            Int64 copy = source->IsEmpty() ? 0 : (Int64)Marshal.StringToHGlobalUni(new string(source->GetString()));
            NativeDestruct(target);
            target->ptr = copy;
        }

        private static void NativeDestruct(CPmStr* target)
        {
            NativeModule.FreeMemory((void*)target->ptr);
            target->ptr = 0;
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
