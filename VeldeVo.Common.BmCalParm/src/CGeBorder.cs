/*
 * Mirrors a native C++ class as an opaque block of the size set in its layout attribute, assigned
 * and destroyed through native calls on pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

//------------------------------------------------
[StructLayout(LayoutKind.Sequential, Size = 144)]
[NativeCppClass]
unsafe struct CGeBorder
{
    [SpecialName]
    public static unsafe void Assign(CGeBorder * pThis, CGeBorder * pOther)
    { NativeMethods.CGeBorder_Assign(pThis, pOther); }
    [SpecialName]
    public static unsafe void Destroy(CGeBorder * pThis)
    { NativeMethods.CGeBorder_Destroy(pThis); }
    long m_alignment;
}
