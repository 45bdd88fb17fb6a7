/*
 * A 24-byte opaque native exception type whose field C# never reads.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size=24)]
    internal struct exception
    {
        private long data;
    }
}
