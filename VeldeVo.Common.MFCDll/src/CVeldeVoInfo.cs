/*
 * Declares the opaque native types that other wrappers point at or pass to Module1 routines, each
 * with one private field that C# never reads. The Size argument of StructLayout sets each
 * footprint, not the field, so pointer arithmetic and by-value copies span the whole native
 * object. The field only fixes alignment: eight bytes for a long, four for an int, two for a
 * short. NativeCppClass tags each struct as a native C++ type, and UnsafeValueType marks those
 * whose bytes the runtime treats as a buffer that can overrun.
 */
using ATL;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The SizedBlock structs are named only by their byte count; those from 27 to 45 bytes carry
/// UnsafeValueType and a long field, so they align on eight bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=27), NativeCppClass, UnsafeValueType]
internal struct SizedBlock27
{
    private long data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size=30)]
internal struct SizedBlock30
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=33), UnsafeValueType]
internal struct SizedBlock33
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=34), UnsafeValueType]
internal struct SizedBlock34
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=36), NativeCppClass, UnsafeValueType]
internal struct SizedBlock36
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=43), NativeCppClass, UnsafeValueType]
internal struct SizedBlock43
{
    private long data;
}

[UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=45), NativeCppClass]
internal struct SizedBlock45
{
    private long data;
}

/// <summary>
/// SizedBlock20 through SizedBlock12 hold an int and so align on four bytes; SizedBlock36B matches
/// SizedBlock36 in size but has this narrower alignment, so swapping one for the other inside a
/// layout can move the offsets that follow it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=20), NativeCppClass]
internal struct SizedBlock20
{
    private int data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=28)]
internal struct SizedBlock28
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size=36), NativeCppClass]
internal struct SizedBlock36B
{
    private int data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=44)]
internal struct SizedBlock44
{
    private int data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=12)]
internal struct SizedBlock12
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size=16), NativeCppClass]
internal struct AFX_MAINTAIN_STATE2
{
    private long data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size=264)]
internal struct AFX_MODULE_STATE
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=16)]
internal struct AFX_MSGMAP
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=112), NativeCppClass]
internal struct CArchive
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=32), NativeCppClass]
internal struct CCheckRockeyInfo
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=24)]
internal struct CDataExchange
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=304)]
internal struct CDialog
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=320)]
internal struct CDialog_UserPwdLogin
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=80), UnsafeValueType]
internal struct CModuleVersion
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=232), NativeCppClass]
internal struct CPMKernelRockeyManager
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=112)]
internal struct CPMMemoryManager
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=48), NativeCppClass]
internal struct CPMWinHTTP
{
    private long data;
}

/// <summary>
/// This is the only public struct in this set, and CLSCompliant(false) exempts it from the
/// assembly's CLS checks.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=56), CLSCompliant(false), NativeCppClass]
public struct CVeldeVoCheck
{
    private long data;
}

/// <summary>
/// Sized at 376 bytes like CWinApp, so a pointer to it covers the same extent as a CWinApp pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=376), NativeCppClass]
internal struct CVeldeVoCommonMFCDllApp
{
    private long data;
}

/// <summary>
/// Must stay 320 bytes to match the native CVeldeVoInfo that m_pData points at.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=320)]
internal struct CVeldeVoInfo
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=48), NativeCppClass]
internal struct CRuntimeClass
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=56), NativeCppClass]
internal struct CSensorsAnalyticsOpr
{
    private long data;
}

/// <summary>
/// VeldeVoIdInfo casts a CVeldeVoInfo pointer to this type, which relies on the base part being
/// at offset zero in the native layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=56), NativeCppClass]
internal struct CSoftInfoBase
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=40), NativeCppClass]
internal struct CStringArray
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=40), NativeCppClass]
internal struct CUIntArray
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=376)]
internal struct CWinApp
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=232), NativeCppClass]
internal partial struct CWnd
{
    private long data;
}

/// <summary>
/// Under the Windows STRICT handle convention, a handle is a pointer to this type; the int behind
/// that pointer is never dereferenced.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=4)]
internal struct HINSTANCE__
{
    private int unused;
}

/// <summary>
/// Same handle pattern as HINSTANCE__ above.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=4), NativeCppClass]
internal struct HWND__
{
    private int unused;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
internal struct ICLRRuntimeHost
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
internal struct ICorRuntimeHost
{
    private long data;
}

/// <summary>
/// A COM interface object starts with its vtable pointer, and these eight bytes hold only that
/// pointer.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
internal struct IUnknown
{
    private long vftable;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=16)]
internal struct ModuleAuthorizeInfo
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=24), NativeCppClass]
internal struct SizedBlock24
{
    private long data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=16)]
internal struct PostDllMain
{
    private long data;
}

/// <summary>
/// On a 64-bit build this holds two pointers: only ExceptionRecord is named, and the 16-byte Size
/// keeps room for the ContextRecord pointer after it.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=16)]
internal struct _EXCEPTION_POINTERS
{
    private long ExceptionRecord;
}

/// <summary>
/// The 16 bytes are Data1 (4), Data2 and Data3 (2 each) and Data4 (8); only Data1 gets a field,
/// which the int here matches.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=16), NativeCppClass, UnsafeValueType]
internal struct _GUID
{
    private int data;
}

/// <summary>
/// The 64-byte DOS header that opens a PE image; the short spans only its first field, the magic
/// word.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=64), NativeCppClass, UnsafeValueType]
internal struct _IMAGE_DOS_HEADER
{
    private short data;
}

[StructLayout(LayoutKind.Sequential, Size=40), NativeCppClass, UnsafeValueType]
internal struct _IMAGE_TLS_DIRECTORY64
{
    private int data;
}

/// <summary>
/// Only the leading DebugInfo pointer is named; Size supplies the rest of the 40-byte critical
/// section.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=40), NativeCppClass]
internal struct _RTL_CRITICAL_SECTION
{
    private long DebugInfo;
}

/// <summary>
/// Eight two-byte fields make up the 16 bytes: wYear, named here, then month, day of week, day,
/// hour, minute, second and milliseconds.
/// </summary>
[UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=16), NativeCppClass]
internal struct _SYSTEMTIME
{
    private short wYear;
}

/// <summary>
/// Same 16-byte GUID shape as _GUID above, under another native name.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=16), UnsafeValueType]
internal struct __s_GUID
{
    private int data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=16)]
internal struct __std_exception_data
{
    private long data;
}

[StructLayout(LayoutKind.Sequential, Size=32), NativeCppClass]
internal struct _com_error
{
    private long data;
}

/// <summary>
/// These RTTI descriptor types use int fields, so they align on four bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=36), UnsafeValueType, NativeCppClass]
internal struct _s__RTTIBaseClassDescriptor
{
    private int data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=20)]
internal struct _s__RTTIClassHierarchyDescriptor
{
    private int data;
}

[StructLayout(LayoutKind.Sequential, Size=36), NativeCppClass]
internal struct _s__RTTICompleteObjectLocator2
{
    private int data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
internal struct SizedBlock8
{
    private long data;
}
