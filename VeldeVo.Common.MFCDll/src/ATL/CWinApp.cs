/*
 * Declares opaque ATL types that C# can size and point at: each struct holds one private field,
 * while the StructLayout Size reserves the whole native byte footprint, so no member inside is
 * read from C#.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size=96), NativeCppClass]
    internal struct CAtlBaseModule
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size=72), NativeCppClass]
    internal struct CAtlComModule
    {
        private long data;
    }

    [StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
    internal struct NativeStringData
    {
        private long pStringMgr;
    }

    [StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
    internal struct IAtlStringMgr
    {
        private long vftable;
    }

    [StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass]
    internal struct _ATL_OBJMAP_ENTRY110
    {
        private long data;
    }
}
