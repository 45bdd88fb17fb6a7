using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The 24-byte size covers three native doubles, and copying goes through the native helper so the
/// whole struct is copied.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=0x18), NativeCppClass]
internal struct AcGeVector3d
{
    private double x;
    [SpecialName]
    public static unsafe void CopyFrom(AcGeVector3d* target, AcGeVector3d* source)
    {
        Module1.CopyVector3d(target, source);
    }
}
