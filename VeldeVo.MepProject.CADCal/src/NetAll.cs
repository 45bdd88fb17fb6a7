/*
 * Opaque fixed-size structs matching native objects, whose byte size is set by StructLayout Size;
 * the wrapper classes hold them only through pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 0x38), NativeCppClass]
internal struct CElecSysDiagramTrans
{
    private long m_Storage;
}

[StructLayout(LayoutKind.Sequential, Size = 0x20), NativeCppClass]
internal struct MepTransBase
{
    private long m_Storage;
}
