using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The 0x18 (24) byte size matches three doubles, x, y and z, in the native layout, and only x is
/// declared.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=0x18), NativeCppClass]
internal struct AcGePoint3d
{
    private double x;
    [SpecialName]
    public static unsafe void CopyFrom(AcGePoint3d* target, AcGePoint3d* source)
    {
        Module1.CopyPoint3d(target, source);
    }
}
