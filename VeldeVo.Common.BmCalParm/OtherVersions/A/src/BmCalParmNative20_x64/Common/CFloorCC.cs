/*
 * Reserves fixed-size, 8-byte-aligned memory blocks for native classes, exposing size and
 * alignment to managed code but no fields.
 */
namespace BmCalParmNative20_x64.Common
{
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 152), NativeCppClass]
internal struct CFloorCC
{
    /// <summary>
    /// The lone long sets 8-byte alignment, and the Size attribute pads the struct out to 152
    /// bytes.
    /// </summary>
    private long alignment;

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 32), CLSCompliant(false)]
    public struct CFloorCCInfo
    {
        private long alignment;
    }

    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass, CLSCompliant(false)]
    public struct CFloorInfo
    {
        private long alignment;
    }
}
}
