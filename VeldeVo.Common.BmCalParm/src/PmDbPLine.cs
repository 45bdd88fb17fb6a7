/*
 * Gives a 200-byte native polyline a fixed managed layout, with copying and release done through
 * Module1 calls. The nested CPLineSeg is a 40-byte native segment.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size=200), UnsafeValueType, NativeCppClass]
internal struct PmDbPLine
{
    private long value;

    [SpecialName]
    public static unsafe void CopyFrom(PmDbPLine* target, PmDbPLine* source)
    {
        Module1.CopyDbPLine(target, source);
    }

    [SpecialName]
    public static unsafe void Destroy(PmDbPLine* target)
    {
        Module1.ReleaseDbPLine(target);
    }

    [StructLayout(LayoutKind.Sequential, Size=40), NativeCppClass]
    internal struct CPLineSeg
    {
        private long value;
    }
}
