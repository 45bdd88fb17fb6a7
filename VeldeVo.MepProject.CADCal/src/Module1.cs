/*
 * Declares native functions that managed code calls directly, and adds four static helpers that
 * move text between .NET strings and ATL CStringT objects and hand application startup and
 * teardown to native code. Each extern member has no managed body, and its pointer arguments cross
 * to native code exactly as given. The caller therefore owns every pointed-to object and must keep
 * it at a fixed address for the whole call. The string helpers cast ATL.CStringT* to
 * ATL.CSimpleStringT*, which reads the same address through a different type and converts nothing.
 * Each helper reads or writes only the native object whose pointer it receives and keeps nothing
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// EncodePointer and DecodePointer are a Windows API pair: EncodePointer scrambles a pointer
	/// with a per-process value and DecodePointer reverses it, so a value decoded here must have
	/// been encoded in the same process. The reliability contract promises the call will not
	/// corrupt state and will succeed, which lets it run inside constrained execution regions.
	/// SuppressUnmanagedCodeSecurity skips the unmanaged-code permission stack walk on each call.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static unsafe extern void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Counterpart of DecodePointer, with the same attributes in a different order; attribute order
	/// carries no meaning.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static unsafe extern void* EncodePointer(void* _Ptr);

	/// <summary>
	/// SetLastError = true makes the marshaller save the native last-error value after the call, so
	/// Marshal.GetLastWin32Error can read it. Cdecl means the caller pops the arguments from the
	/// stack. Every DllImport entry below carries this same attribute set.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe FilterLayerColorData* mh(FilterLayerColorData* p0);

	/// <summary>
	/// There is no DllImport here: MethodImplOptions.Unmanaged alone marks the body as native, and
	/// PreserveSig keeps the signature exactly as declared. A second mi overload takes an extra
	/// ulong, so the number of arguments decides which one a call binds to; delete and mo are
	/// overloaded the same way.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void mi(void* p0);

	/// <summary>
	/// The parameter is a 64-bit unsigned ulong, so a negative int needs an explicit cast and then
	/// wraps to a very large value; for example, -1 becomes 18446744073709551615.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* mj(ulong p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(ulong p0);

	/// <summary>
	/// Takes no arguments and returns a CPMMemoryManager*, the type that ml and mw take as their
	/// first argument.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CPMMemoryManager* mk();

	/// <summary>
	/// sbyte* points to 8-bit characters, unlike the 16-bit char* of mr and mp. A .NET string
	/// passed here therefore needs a single-byte conversion such as Marshal.StringToHGlobalAnsi,
	/// not StringToHGlobalUni. mw has the same parameter list but returns nothing, so swapping the
	/// two still compiles.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* ml(CPMMemoryManager* p0, void* p1, sbyte* p2, int p3);

	/// <summary>
	/// long is 64-bit here, so an int argument widens implicitly at the call site.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void mm(CStringArray* p0, long p1, ATL.CStringT* p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void mn(ATL.CStringT* p0);

	/// <summary>
	/// This overload takes only the CStringT*; the second mo further down also takes a char*.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* mo(ATL.CStringT* p0);

	/// <summary>
	/// Returns a 16-bit char*. CStringToString copies the characters it points to into a managed
	/// string at once, so the managed side keeps no reference to the native buffer.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* mp(ATL.CSimpleStringT* p0);

	/// <summary>
	/// MarshalAs U1 reads the result as a single byte to match a one-byte native bool, and any
	/// nonzero byte becomes true. Without it the marshaller would expect a four-byte Win32 BOOL and
	/// read three bytes the native side never set.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool mq(ATL.CSimpleStringT* p0);

	/// <summary>
	/// Takes a 16-bit char*. StringToCString passes a null-terminated UTF-16 buffer from
	/// Marshal.StringToHGlobalUni and frees it as soon as this call returns, so the pointer is
	/// valid only during the call.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* mr(ATL.CStringT* p0, char* p1);

	/// <summary>
	/// Receives the CSimpleStringT view of a CStringT. StringToCString calls it instead of mr when
	/// the .NET string is null or empty.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ms(ATL.CSimpleStringT* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ExportPoint* mt(ExportPoint* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, ulong p1);

	/// <summary>
	/// __CxxRegisterExceptionObject and __CxxUnregisterExceptionObject take untyped void*
	/// arguments, so nothing at compile time checks what the pointers refer to.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool mu(MepTransBase* p0, TeighaSelLayerData* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int mv(MepTransBase* p0, ATL.CStringT* p1);

	/// <summary>
	/// Same parameters as ml but no result; calling the wrong one still compiles, so check the
	/// entry name before swapping calls.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void mw(CPMMemoryManager* p0, void* p1, sbyte* p2, int p3);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void mx(TeighaSelLayerData* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe TeighaSelLayerData* my(TeighaSelLayerData* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MepTransBase* mz(MepTransBase* p0);

	/// <summary>
	/// Receives the CWinApp* that InitInstance passes after casting its app pointer; InitInstance
	/// does not use the int this returns.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int na(CWinApp* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void mi(void* p0, ulong p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	/// <summary>
	/// DestroyApp passes its app pointer here after the same CWinApp* cast.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void nb(CWinApp* p0);

	/// <summary>
	/// char* in C# is 16-bit, so a .NET string must first become UTF-16 in unmanaged memory, for
	/// example through StringToHGlobalUni as StringToCString does, or be pinned with fixed.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWinApp* nc(CWinApp* p0, char* p1);

	/// <summary>
	/// The first argument points to a Win32 critical section structure, which must not move while
	/// it is in use; the two uint values pass by value.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int nd(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CAtlComModule* ne(ATL.CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void nf(ATL.CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ng(ATL.CAtlComModule* p0);

	/// <summary>
	/// Second mo overload, adding a 16-bit char* like the one mr takes.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* mo(ATL.CStringT* p0, char* p1);

	/// <summary>
	/// C runtime free: memory passed here must come from the matching C runtime allocator, not from
	/// Marshal.AllocHGlobal. StringToCString releases its buffer with Marshal.FreeHGlobal instead.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);

	/// <summary>
	/// __std_exception_copy and __std_exception_destroy both work on the __std_exception_data
	/// layout; data filled by a copy is released through the destroy entry.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	/// <summary>
	/// nh and nj both take CAirDuctTrans* and AirDuctTransParams* and return int, so a swapped call
	/// compiles; only the entry name tells them apart.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int nh(CAirDuctTrans* p0, AirDuctTransParams* p1);

	/// <summary>
	/// Returns a TransResultSet*, the same type that ow, pe and oi take as their last argument.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe TransResultSet* ni(MepSystemTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int nj(CAirDuctTrans* p0, AirDuctTransParams* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void nk(CAirDuctTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CAirDuctTrans* nl(CAirDuctTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void nm(AirDuctTransParams* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AirDuctTransParams* nn(AirDuctTransParams* p0);

	/// <summary>
	/// Returns a one-byte bool, marshalled as in mq.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool no(ATL.CStringT* p0, ElecLoop* p1);

	/// <summary>
	/// Takes nothing and returns void; as its name says, callers must not count on code after it
	/// running.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	/// <summary>
	/// The two doubles pass by value. Each CStringT* must point to a live native string object, for
	/// example one filled by StringToCString.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool np(MepTransBase* p0, ATL.CStringT* p1, ATL.CStringT* p2, double p3, double p4, ATL.CStringT* p5);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DiagramResultSet* nq(CElecSysDiagramTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int nr(CElecSysDiagramTrans* p0, ATL.CStringT* p1, double p2, double p3, double p4, double p5);

	/// <summary>
	/// Its second parameter has the IAtlStringMgr* type that AfxGetStringManager returns.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CSimpleStringT* ns(ATL.CSimpleStringT* p0, ATL.IAtlStringMgr* p1);

	/// <summary>
	/// MFC function that returns the module's ATL string manager interface.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void nt(ATL.CSimpleStringT* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CElecSysDiagramTrans* nu(CElecSysDiagramTrans* p0);

	/// <summary>
	/// nv differs from nw only by an extra TeighaSelLayerData*, so the argument count separates the
	/// two.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int nv(CLoopTrans* p0, LoopTransParams* p1, TeighaSelLayerData* p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int nw(CLoopTrans* p0, LoopTransParams* p1);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void nx(CLoopTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CLoopTrans* ny(CLoopTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void nz(LoopTransParams* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe LoopTransParams* oa(LoopTransParams* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ob(FilterLayerColorData* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void oc(CWaterSystemData* p0);

	/// <summary>
	/// The bool parameter also carries MarshalAs U1, so it crosses as one byte rather than as a
	/// four-byte BOOL.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool od(CEquipTableTrans* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe EquipTableSet* oe(CEquipTableTrans* p0);

	/// <summary>
	/// Takes two EquipTableSet*, two CStringT* and a CStringArray*; og, oh and mm are the other
	/// entries that take a CStringArray*.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int of(CEquipTableTrans* p0, EquipTableSet* p1, EquipTableSet* p2, ATL.CStringT* p3, ATL.CStringT* p4, CStringArray* p5);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void og(CStringArray* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CStringArray* oh(CStringArray* p0);

	/// <summary>
	/// CFileRange* appears here and in oj, ok and ol.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int oi(CEquipTableTrans* p0, CFileRange* p1, int p2, EquipItemSet* p3, TransResultSet* p4);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int oj(CEquipTableTrans* p0, CFileRange* p1, EquipRangeSet* p2, EquipRangeSet* p3);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ok(CFileRange* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CFileRange* ol(CFileRange* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void om(CEquipTableTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe EquipTableInfo* oo(CEquipTableTrans* p0);

	/// <summary>
	/// p7 is an int*, so the caller must pass the address of a writable int that cannot move during
	/// the call, such as a local or a field inside a fixed block.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool op(CEquipTableTrans* p0, double p1, double p2, ATL.CStringT* p3, ATL.CStringT* p4, int p5, int p6, int* p7, ATL.CStringT* p8);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int oq(CEquipTableTrans* p0, ATL.CStringT* p1);

	/// <summary>
	/// Eleven parameters, two of them U1 bools: the result and p10. p7 has the same writable int*
	/// requirement as in op.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool os(CEquipTableTrans* p0, double p1, double p2, double p3, double p4, int p5, int p6, int* p7, ATL.CStringT* p8, ATL.CStringT* p9, [MarshalAs(UnmanagedType.U1)] bool p10);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe EquipTableSet* ot(CEquipTableTrans* p0);

	/// <summary>
	/// Takes no arguments and returns a CEquipTableTrans*, the type passed first to od, oe, of and
	/// the other CEquipTableTrans entries.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CEquipTableTrans* ou();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ov(CEquipTableTrans* p0, ATL.CStringT* p1, double p2, double p3, double p4, double p5, [MarshalAs(UnmanagedType.U1)] bool p6);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ow(CSprayTrans* p0, SprayTransParams* p1, TransResultSet* p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ox(CSprayTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CSprayTrans* oy(CSprayTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void oz(SprayTransParams* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe SprayTransParams* pa(SprayTransParams* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWaterSystemData* pb(CWaterSystemData* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWaterPipeData* pc(CWaterPipeData* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CEquipData* pd(CEquipData* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int pe(CWaterPipeTrans* p0, WaterPipeParams* p1, TransResultSet* p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void pf(CWaterPipeTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWaterPipeTrans* pg(CWaterPipeTrans* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ph(WaterPipeParams* p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe WaterPipeParams* pi(WaterPipeParams* p0);

	/// <summary>
	/// MFC helper that takes no arguments and returns an int.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int AfxIsModuleDll();

	/// <summary>
	/// InternalDllMain and RawDllMain follow the Win32 DllMain parameter shape: module handle,
	/// reason code as uint, and a reserved pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* AfxGetInstanceHandleHelper();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// _cexit runs C runtime cleanup without ending the process, whereas abort and terminate below
	/// end it.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	/// <summary>
	/// Sleep takes a time in milliseconds as a uint; 0 gives up the rest of the current time slice.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	/// <summary>
	/// Sets up the C runtime stack-buffer-overrun cookie; it takes and returns nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// _Init_thread_wait, _Init_thread_notify, _Init_thread_unlock and _Init_thread_lock are C
	/// runtime functions that coordinate thread-safe first-time initialization of function-local
	/// statics.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_wait(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	/// <summary>
	/// __current_exception_context and __current_exception both return void**, a pointer to a
	/// pointer slot; dereferencing once yields the void* held in that slot.
	/// </summary>
	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception_context();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception();

	/// <summary>
	/// Copies a .NET string into the native CStringT that str points to. A non-empty string goes
	/// into an unmanaged, null-terminated UTF-16 buffer, which is handed to mr with the target and
	/// freed right after. A null or empty string instead sends the CSimpleStringT view of the
	/// target to ms. The caller owns str and must pass a live object; this helper never allocates
	/// or frees the CStringT itself.
	/// </summary>
	internal static unsafe void StringToCString(string netStr, ATL.CStringT* str)
	{
		if (!string.IsNullOrEmpty(netStr))
		{
			// StringToHGlobalUni allocates (length + 1) * 2 bytes and writes a trailing null char;
			// for "abc" that is 8 bytes, 6 for the text and 2 for the terminator.
			IntPtr buffer = Marshal.StringToHGlobalUni(netStr);
			// The raw char* is the form mr accepts; it points at the same memory as buffer.
			char* chars = (char*)buffer.ToPointer();
			// mr must finish with the characters before it returns, because the next line releases
			// them.
			mr(str, chars);
			// Rebuilding an IntPtr from chars yields the same address as buffer. Freeing here
			// pairs with StringToHGlobalUni, and skipping it would leak one buffer per call.
			Marshal.FreeHGlobal(new IntPtr(chars));
		}
		else
		{
			// The cast to the CSimpleStringT view reads the same address through another type.
			// Null and empty inputs share this branch, so the native side cannot tell them apart
			// afterwards.
			ms((ATL.CSimpleStringT*)str);
		}
	}

	/// <summary>
	/// Reads a native CStringT into netStr. Both branches overwrite netStr, so its incoming value
	/// is never read.
	/// </summary>
	internal static unsafe void CStringToString(ATL.CStringT* str, ref string netStr)
	{
		// Passes the CSimpleStringT view to mq; a true result yields String.Empty without touching
		// the character buffer.
		if (mq((ATL.CSimpleStringT*)str))
		{
			netStr = string.Empty;
		}
		else
		{
			// new string(char*) copies UTF-16 units up to the first null char, so text after an
			// embedded null is dropped; a buffer holding "ab\0cd" gives "ab". The result is a
			// managed copy, so netStr stays valid after the CStringT changes or is destroyed.
			netStr = new string(mp((ATL.CSimpleStringT*)str));
		}
	}


	/// <summary>
	/// Hands teardown of the application object to nb through a CWinApp* cast, which reinterprets
	/// the pointer without adjusting its address.
	/// </summary>
	internal static unsafe void DestroyApp(CVeldeVoMepProjectCADCalApp* app)
	{
		nb((CWinApp*)app);
	}

	/// <summary>
	/// Hands startup to na with the same CWinApp* cast as DestroyApp. It returns 1 whatever na
	/// returns, so every call that returns normally reports 1.
	/// </summary>
	internal static unsafe int InitInstance(CVeldeVoMepProjectCADCalApp* app)
	{
		na((CWinApp*)app);
		return 1;
	}

}
