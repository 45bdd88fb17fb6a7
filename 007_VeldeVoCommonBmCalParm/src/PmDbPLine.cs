using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// This is an opaque 200-byte native polyline; copying or destroying it has to go through the
/// native helpers so that the memory it owns is handled correctly.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=200), UnsafeValueType, NativeCppClass]
internal struct PmDbPLine
{
    private long value;

    [SpecialName]
    public static unsafe void CopyFrom(PmDbPLine* A_0, PmDbPLine* A_1)
    {
        Module1.CopyDbPLine(A_0, A_1);
    }

    [SpecialName]
    public static unsafe void Destroy(PmDbPLine* A_0)
    {
        Module1.ReleaseDbPLine(A_0);
    }

    /// <summary>
    /// An opaque 40-byte native segment inside the polyline.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=40), NativeCppClass]
    internal struct CPLineSeg
    {
        private long value;
    }
}
