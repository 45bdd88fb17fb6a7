internal unsafe partial class NativeModule {
    /// <summary>
    /// Each field from here down is marked FixedAddressValueType. The runtime keeps such a static
    /// at one address for its whole lifetime, so native code holding a pointer to it never sees it
    /// move. initializedVtables holds a b.Progress.State value, and InitVtablesState is the one
    /// method here that writes it, putting it back to NotStarted.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State initializedVtables;
    
    /// <summary>
    /// InitIsDefaultDomain clears this to false. No other method shown reads or writes it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool isDefaultDomain;
    
    /// <summary>
    /// InitNativeState resets this to NotStarted. Like the other Progress.State fields, it stays at
    /// a fixed address so native code can read it through a pointer.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State initializedNative;
    
    /// <summary>
    /// InitPerProcessState resets this to NotStarted. It is a separate field from
    /// initializedPerAppDomain, so per-process and per-app-domain progress are tracked
    /// independently and resetting one leaves the other alone.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State initializedPerProcess;
    
    /// <summary>
    /// Guard flag for DomainUnload. Its Interlocked.Exchange writes 1 here, and only the caller
    /// that finds 0 goes on to teardown, so teardown runs at most once until InitUninitialized
    /// writes 0 again.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int uninitialized;
    
    /// <summary>
    /// DomainUnload returns at once while this is 0, so unload teardown can only run after this has
    /// been set to a nonzero value. InitInitialized puts it back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int initialized;
    
    /// <summary>
    /// InitPerAppDomainState resets this to NotStarted, independently of the per-process state
    /// above.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State initializedPerAppDomain;
    
    /// <summary>
    /// _initatexit_app_domain sets this to 32 to match the 256-byte block it allocates. In a 64-bit
    /// process each delegate*&lt;void&gt; slot is 8 bytes, and 256 / 8 = 32 slots.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;
    
    /// <summary>
    /// _initatexit_app_domain stores here the address of its 256-byte block after passing it
    /// through EncodePointer. Because the value is kept in encoded form, it must go through
    /// DecodePointer before anything dereferences it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;
    
    /// <summary>
    /// Set equal to __onexitbegin_app_domain right after allocation, so the two fields start out
    /// holding the same encoded value.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;
    
    /// <summary>
    /// Counts AddLockRef calls not yet matched by RemoveLockRef. AddLockRef resets it to 0 whenever
    /// it has to create a new lock object, and RemoveLockRef calls acn when the count lands on 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockRefCount;
    
    /// <summary>
    /// Raw value of a GCHandle, or null. GetLockHandle rebuilds a boxed GCHandle from it only when
    /// it is non-null, and SetLockObject writes 0 into it before passing the new object to acl.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* lockHandle;

    /// <summary>
    /// Windows API that turns a value produced by EncodePointer back into the usable pointer. The
    /// ReliabilityContract promises no state corruption and guaranteed success, which allows calls
    /// from inside constrained execution regions. SuppressUnmanagedCodeSecurity skips the runtime's
    /// stack walk for unmanaged-code permission on every call.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("KERNEL32.dll", EntryPoint="DecodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [System.Security.SecurityCritical()]
    public static extern void* DecodePointer(void* Ptr);

    /// <summary>
    /// Windows API that encodes a pointer so that only DecodePointer in the same process can turn
    /// it back into a usable address. _initatexit_m and _initatexit_app_domain store their freshly
    /// allocated block addresses in this encoded form.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("KERNEL32.dll", EntryPoint="EncodePointer")]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical()]
    public static extern void* EncodePointer(void* Ptr);

    /// <summary>
    /// The DllImports from here on share one pattern. Cdecl means the caller pops the arguments.
    /// SetLastError makes the runtime save the thread's last Win32 error after the call, for
    /// Marshal.GetLastWin32Error. MethodImpl Unmanaged marks the body as native. Each _Ctor
    /// declared here takes the object's storage as p0 and returns a pointer of that same type.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CGridCurve* CGridCurve_Ctor(CGridCurve* p0);

    /// <summary>
    /// Takes a CGridExportData*, the same type that CGridExportData_Ctor returns and that
    /// MainTransExport_ExportTwoLayer writes through its output argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CGridExportData_Dtor(CGridExportData* p0);

    /// <summary>
    /// The U1 return attribute makes the marshaler read a single-byte native bool. Default bool
    /// marshaling reads a 4-byte Win32 BOOL, which would also pick up the three bytes after the
    /// real result.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern bool ReadFileExtents(ATL.j* p0, ExportExtents* p1);

    /// <summary>
    /// The aw** argument lets the native side write a pointer back into a caller variable. The
    /// caller passes the address of an aw* slot, and passes the string array p1 by pointer as well.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern bool MainTransExport_GetLayerData(CMainTransExport* p0, CStringArray* p1, aw** p2);

    /// <summary>
    /// Both trailing bool parameters are also marshaled as U1, so each crosses the boundary as one
    /// byte. The two ATL.j strings are passed as raw pointers, with no marshaling of their
    /// contents.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern bool StringMatch(ATL.j* p0, ATL.j* p1, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p2, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p3);

    /// <summary>
    /// Returns the same CGridExportData* type that MainTransExport_ExportTwoLayer fills through its
    /// CGridExportData** output.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CGridExportData* CGridExportData_Ctor(CGridExportData* p0);

    /// <summary>
    /// The coordinate selector is an int here but a uint in ExportPoint_GetCoord below. Both are 32
    /// bits wide, so a non-negative selector reaches the native side with identical bits either
    /// way.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ExportPoint_SetCoord(ExportPoint* p0, int p1, double p2);

    /// <summary>
    /// Reads take a uint selector and return the coordinate as a double, mirroring the int-selector
    /// writer above.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern double ExportPoint_GetCoord(ExportPoint* p0, uint p1);

    /// <summary>
    /// The export entry points return int and hand their results back through a pointer-to-pointer
    /// argument; here p5 receives an av*. This one also takes two CStringArray pointers and an ak*.
    /// FreeStorage(ak*) below frees the pointer held in the first eight bytes of an ak when that
    /// pointer is nonzero.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int MainTransExport_ExportByLayers(CMainTransExport* p0, CFileRange* p1, CStringArray* p2, CStringArray* p3, ak* p4, av** p5);

    /// <summary>
    /// Needs only a CFileRange and an at** output, unlike ExportByLayers, which also takes string
    /// arrays and an ak*.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int MainTransExport_ExportRange(CMainTransExport* p0, CFileRange* p1, at** p2);

    /// <summary>
    /// The trailing bool is marshaled as one byte. ExportWalls and ExportWallsEx have exactly the
    /// same parameter list, so swapping one for the other still compiles; the only difference at a
    /// call site is which native entry runs.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int MainTransExport_ExportWalls(CMainTransExport* p0, CWallTransParam* p1, aq** p2, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p3);

    /// <summary>
    /// Same signature as MainTransExport_ExportWalls above, so every argument rule stated there
    /// applies here too.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int MainTransExport_ExportWallsEx(CMainTransExport* p0, CWallTransParam* p1, aq** p2, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CWallTransParam_Dtor(CWallTransParam* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CWallTransParam* CWallTransParam_Ctor(CWallTransParam* p0);

    /// <summary>
    /// ai* is the type FreeStorage(ai*) below works on. That method frees the pointer in the first
    /// eight bytes of an ai when it is nonzero.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int MainTransExport_ExportFiltered(CMainTransExport* p0, CFileRange* p1, ai* p2, ap** p3);

    /// <summary>
    /// The board, beam, column and wall exports each take their own TransParam type plus a
    /// single-byte bool and return int. Each of these TransParam types has a matching _Ctor and
    /// _Dtor declared nearby.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int MainTransExport_ExportBoards(CMainTransExport* p0, CBoardTransParam* p1, au** p2, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CBoardTransParam_Dtor(CBoardTransParam* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CBoardTransParam* CBoardTransParam_Ctor(CBoardTransParam* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int MainTransExport_ExportBeams(CMainTransExport* p0, CBeamTransParam* p1, ao** p2, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CBeamTransParam_Dtor(CBeamTransParam* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CBeamTransParam* CBeamTransParam_Ctor(CBeamTransParam* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int MainTransExport_ExportColumns(CMainTransExport* p0, CColumnTransParam* p1, an** p2, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ExportLine* ExportLine_Ctor(ExportLine* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void SymbolTypeParam_Dtor(SymbolTypeParam* p0);

    /// <summary>
    /// char is 16 bits in C#, so char* parameters carry UTF-16 text. ToNativeString passes a
    /// null-terminated buffer from Marshal.StringToHGlobalUni here and frees that buffer as soon as
    /// this call returns, so the CString must not keep pointing into it.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ATL.j* CString_Assign(ATL.j* p0, char* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern SymbolTypeParam* SymbolTypeParam_Ctor(SymbolTypeParam* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CColumnTransParam_Dtor(CColumnTransParam* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void SymbolTypeParam_Clear(SymbolTypeParam* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CColumnTransParam* CColumnTransParam_Ctor(CColumnTransParam* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CColumnDefineData* CColumnDefineData_Ctor(CColumnDefineData* p0);

    /// <summary>
    /// sbyte* parameters, here and in MemoryManager_Free, carry 8-bit character data, unlike the
    /// UTF-16 char* parameters elsewhere in these declarations.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void* MemoryManager_Realloc(CPMMemoryManager* p0, void* p1, sbyte* p2, int p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void MainTransExport_Release(CMainTransExport* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int MainTransExport_ExportTwoLayer(CMainTransExport* p0, CTwoLayerTransParam* p1, CGridExportData** p2, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CMainTransExport_Dtor(CMainTransExport* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CMainTransExport* CMainTransExport_Ctor(CMainTransExport* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CTwoLayerTransParam_Dtor(CTwoLayerTransParam* p0);

    /// <summary>
    /// This overload takes only the storage. The CString_Ctor overload further down also takes
    /// UTF-16 text; C# picks between them by argument count.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ATL.j* CString_Ctor(ATL.j* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ExportExtents* ExportExtents_Ctor(ExportExtents* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CFileRange* CFileRange_Ctor(CFileRange* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CString_Dtor(ATL.j* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void MemoryManager_Free(CPMMemoryManager* p0, void* p1, sbyte* p2, int p3);

    /// <summary>
    /// ulong matches the 64-bit size type of a 64-bit process, so sizes above 4 GB pass through
    /// without truncation.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void* OperatorNew(ulong p0);

    /// <summary>
    /// Returns the CPMMemoryManager* that MemoryManager_Realloc and MemoryManager_Free take as
    /// their first argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CPMMemoryManager* GetMemoryManager();

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void OperatorDelete(void* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void* AllocateArray(ulong p0);

    /// <summary>
    /// FreeStorage calls this only when the pointer it read is nonzero, so this path never hands
    /// FreeArray a null pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void FreeArray(void* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CFileRange_Dtor(CFileRange* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CStringArray* CStringArray_Ctor(CStringArray* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CStringArray_Dtor(CStringArray* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CTwoLayerTransParam* CTwoLayerTransParam_Ctor(CTwoLayerTransParam* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void AfxThrowInvalidArgException();

    /// <summary>
    /// The index is passed as a 64-bit long, the same width as a pointer in a 64-bit process.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CStringArray_SetAt(CStringArray* p0, long p1, ATL.j* p2);

    /// <summary>
    /// ToManagedString copies the returned UTF-16 text into a new managed string, up to the
    /// terminating zero char, and does not keep the pointer. The parameter type is ATL.bf*, so
    /// callers holding an ATL.j* cast it, as ToManagedString does.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern char* CString_GetString(ATL.bf* p0);

    /// <summary>
    /// ToManagedString calls this first and returns string.Empty without calling CString_GetString.
    /// An empty CString therefore always becomes an empty managed string, never null.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern bool CString_IsEmpty(ATL.bf* p0);

    /// <summary>
    /// ToNativeString calls this for null or empty input instead of allocating an unmanaged buffer.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CString_Empty(ATL.bf* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ExportPointEnt* ExportPointEnt_Ctor(ExportPointEnt* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ExportLineEnt* ExportLineEnt_Ctor(ExportLineEnt* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ExportPolyline* ExportPolyline_Ctor(ExportPolyline* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ExportPoint* ExportPoint_Ctor(ExportPoint* p0);

    /// <summary>
    /// AppInitInstance calls this and discards its int result, returning 1 regardless.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int CWinApp_InitInstance(CWinApp* p0);

    /// <summary>
    /// AppDestruct calls this with the app pointer cast to CWinApp*.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CWinApp_Dtor(CWinApp* p0);

    /// <summary>
    /// Besides the storage, takes a char* name in UTF-16.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CWinApp* CWinApp_Ctor(CWinApp* p0, char* p1);

    /// <summary>
    /// Takes a ulong value in addition to the storage it constructs into.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern std.locale.id* LocaleId_Ctor(std.locale.id* p0, ulong p1);

    /// <summary>
    /// Unlike the DllImport declarations, this has only MethodImpl Unmanaged with PreserveSig: no
    /// library name and no calling-convention override. PreserveSig keeps the native int return
    /// exactly as declared, with no conversion into exceptions.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OdRefCounter_Value(OdRefCounter* p0);

    /// <summary>
    /// Takes ATL.bf* like the other CString read helpers, so an ATL.j* must be cast before the
    /// call.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int CString_GetLength(ATL.bf* p0);

    /// <summary>
    /// Constructs from UTF-16 text; the runtime passes the char* straight through without
    /// converting the characters.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ATL.j* CString_Ctor(ATL.j* p0, char* p1);

    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void odrxFree(void* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int __CxxQueryExceptionSize();

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int __CxxDetectRethrow(void* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// Takes an untyped object pointer and a _s__ThrowInfo pointer. Both are raw pointers, so the
    /// runtime does no marshaling or type checking on them.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern OdError* OdError_CopyCtor(OdError* p0, OdError* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void* AdjustPointer(void* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// The C runtime memmove: copies p2 bytes from p1 to p0 correctly even when the two ranges
    /// overlap, and returns p0. ulong carries the 64-bit size_t.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void* memmove(void* p0, void* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ThrowLengthError(sbyte* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ThrowOutOfRange(sbyte* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern std.exception* StdException_CopyCtor(std.exception* p0, std.exception* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void StdException_Dtor(std.exception* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void InvalidParameterNoReturn();

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CylinderStruct_SetPoints(HCCylinderStruct* p0, int p1, double* p2, double* p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern COutPutOpr* GetOutPutOpr();

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_Calculate(COutPutOpr* p0, double p1, double p2, double p3, double p4, double p5, double p6, double p7, double p8, double* p9);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCCylinderStruct* CylinderStruct_Ctor(HCCylinderStruct* p0);

    /// <summary>
    /// Win32 PostMessageW queues the message and returns without waiting for it to be handled.
    /// ulong and long give WPARAM and LPARAM their 64-bit width, and a nonzero result means the
    /// message was posted.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int PostMessageW(HWND__* p0, uint p1, ulong p2, long p3);

    /// <summary>
    /// Win32 FindWindowExW searches the children of p0, starting after p1. Class and window names
    /// are UTF-16 strings passed as char*.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HWND__* FindWindowExW(HWND__* p0, HWND__* p1, char* p2, char* p3);

    /// <summary>
    /// Win32 FindWindowW: a null pointer for either name matches every window on that criterion.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HWND__* FindWindowW(char* p0, char* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ResetOutput();

    /// <summary>
    /// Returns the Conversion* that Conversion_Convert takes first. That function's two sbyte*
    /// arguments are 8-bit data, not UTF-16.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern Conversion* GetConversion();

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int Conversion_Convert(Conversion* p0, int p1, int p2, sbyte* p3, sbyte* p4);

    /// <summary>
    /// The byte** and int* arguments let the native side hand back a buffer pointer and an int
    /// through caller variables. The bool result is one byte.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern bool Analyse3dData_GetBuffer(CAnalyse3dData* p0, int p1, byte** p2, int* p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ResetConversion();

    /// <summary>
    /// Returns the CAnalyse3dData* that both Analyse3dData_Load and Analyse3dData_GetBuffer take as
    /// their first argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CAnalyse3dData* GetAnalyse3dData();

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern bool Analyse3dData_Load(CAnalyse3dData* p0, ATL.j* p1);

    /// <summary>
    /// GetOutPutOpr above returns a COutPutOpr*, the type each OutPutOpr_ function takes as p0. Its
    /// char* strings are UTF-16.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_OpenFile(COutPutOpr* p0, char* p1, char* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_Begin(COutPutOpr* p0, int p1, int p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_End(COutPutOpr* p0, int p1, int p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_AddItem(COutPutOpr* p0, int p1, char* p2, int p3, int p4);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_AddName(COutPutOpr* p0, char* p1, int p2, int p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_SetText(COutPutOpr* p0, char* p1, char* p2);

    /// <summary>
    /// Takes an HEntBufArray*, the type built by EntBufArray_Ctor and filled through
    /// EntBufArray_Add or EntBufArray_Push. The final int* lets the native side write an int back.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_OutputEntities(COutPutOpr* p0, int p1, int p2, int p3, char* p4, char* p5, byte* p6, int p7, HEntBufArray* p8, int* p9);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_OutputData(COutPutOpr* p0, char* p1, double p2, double p3, int p4, byte* p5, int p6, int* p7, char* p8);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_AddShell(COutPutOpr* p0, HCShellStruct* p1, int p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_GetShell(COutPutOpr* p0, HCShellStruct* p1, int* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_OutputBuffers(COutPutOpr* p0, HEntBufArray* p1, int* p2);

    /// <summary>
    /// Also takes an HEntBufArray*. The bool result crosses as a single byte.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static extern bool UnitShellFaceOpr_Build(CUnitShellFaceOpr* p0, HEntBufArray* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CUnitShellFaceOpr_Dtor(CUnitShellFaceOpr* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CUnitShellFaceOpr* CUnitShellFaceOpr_Ctor(CUnitShellFaceOpr* p0);

    /// <summary>
    /// Three byte values, an int, three doubles, a UTF-16 string and an int come in by value; the
    /// final int* lets the native side write an int back to the caller.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_AddMaterial(COutPutOpr* p0, char* p1, byte p2, byte p3, byte p4, int p5, double p6, double p7, double p8, char* p9, int p10, int* p11);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_GetIndex(COutPutOpr* p0, char* p1, int* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int GetLastResult();

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int CString_LoadString(ATL.j* p0, uint p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void EndOutput();

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int OutPutOpr_WriteText(COutPutOpr* p0, char* p1, char* p2, int p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CTiming_Dtor(CTiming* p0);

    /// <summary>
    /// Takes two ATL.j strings, each followed by a bool marshaled as a single byte. The object
    /// pairs with CTiming_Dtor above.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CTiming* CTiming_Ctor(CTiming* p0, ATL.j* p1, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p2, ATL.j* p3, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p4);

    /// <summary>
    /// Takes an HMatrix*, the type constructed by HMatrix_Ctor and filled by HMatrix_Set or
    /// HMatrix_SetCoordinateSystem.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void RefSolidStruct_SetMatrix(HCRefSolidStruct* p0, int p1, HMatrix* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void HMatrix_Set(HMatrix* p0, float* p1, int p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void HMatrix_Dtor(HMatrix* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HMatrix* HMatrix_Ctor(HMatrix* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCRefSolidStruct* RefSolidStruct_Ctor(HCRefSolidStruct* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ShowEntStruct_SetType(HCShowEntStruct* p0, int p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ShellStruct_SetFaces(HCShellStruct* p0, int* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ShellStruct_SetPoints(HCShellStruct* p0, float* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ShellStruct_SetNormals(HCShellStruct* p0, float* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ShellStruct_SetTexCoords(HCShellStruct* p0, float* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCShellStruct* ShellStruct_Ctor(HCShellStruct* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void EntBuffer_SetName(HEntBuffer* p0, sbyte* p1);

    /// <summary>
    /// The two FreeBuffer overloads differ only in parameter type. A byte* argument binds to the
    /// byte* overload as the better match; any other pointer type converts implicitly to void* and
    /// binds here.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void FreeBuffer(void* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void FreeBuffer(byte* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern char* BytesToString(byte* p0, int p1);

    /// <summary>
    /// ArchiveBase_GetLength returns an int and ArchiveBase_GetBuffer a byte*; both take the same
    /// CPmArchiveBase*.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int ArchiveBase_GetLength(CPmArchiveBase* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern byte* ArchiveBase_GetBuffer(CPmArchiveBase* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ArchiveBase_Dtor(CPmArchiveBase* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern CPmArchiveBase* ArchiveBase_Ctor(CPmArchiveBase* p0);

    /// <summary>
    /// Takes an HCShowEntStruct*, the same type that ShowEntStruct_SetType and
    /// ShowEntStruct_SetColor take.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void EntBuffer_Write(HEntBuffer* p0, HCShowEntStruct* p1);

    /// <summary>
    /// EntBufArray_Add and EntBufArray_Push share one signature, so either accepts an HEntBuffer*
    /// from EntBuffer_Ctor.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void EntBufArray_Add(HEntBufArray* p0, HEntBuffer* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HEntBufArray* EntBufArray_Ctor(HEntBufArray* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HEntBuffer* EntBuffer_Ctor(HEntBuffer* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void EntBuffer_Dtor(HEntBuffer* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void EntBufArray_Push(HEntBufArray* p0, HEntBuffer* p1);

    /// <summary>
    /// HPoint_Ctor and HVector_Ctor take three floats; DPoint_Ctor and DVector_Ctor further down
    /// take three doubles. Values passed here are narrowed to float by the caller.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern bt* HPoint_Ctor(bt* p0, float p1, float p2, float p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern eb* HVector_Ctor(eb* p0, float p1, float p2, float p3);

    /// <summary>
    /// Takes one bt and three eb pointers, the types constructed by HPoint_Ctor and HVector_Ctor
    /// above.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void HMatrix_SetCoordinateSystem(HMatrix* p0, bt* p1, eb* p2, eb* p3, eb* p4);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ShowEntStruct_SetColor(HCShowEntStruct* p0, int p1);

    /// <summary>
    /// ec and ed, built by DPoint_Ctor and DVector_Ctor, are the point and vector argument types of
    /// the ellipse, helix, arc, line and face setters declared below.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ec* DPoint_Ctor(ec* p0, double p1, double p2, double p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern ed* DVector_Ctor(ed* p0, double p1, double p2, double p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void HermiteSpline_SetClosed(HCTopologyHermiteSpline* p0, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void HermiteSpline_SetPoints(HCTopologyHermiteSpline* p0, double* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void HermiteSpline_SetTangents(HCTopologyHermiteSpline* p0, double* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void HermiteSpline_SetParameters(HCTopologyHermiteSpline* p0, double* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyHermiteSpline* HermiteSpline_Ctor(HCTopologyHermiteSpline* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void NurbSpline_SetControlPoints(HCTopologyNurbSpline* p0, double* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void NurbSpline_SetWeights(HCTopologyNurbSpline* p0, double* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void NurbSpline_SetKnots(HCTopologyNurbSpline* p0, double* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void NurbSpline_SetDegree(HCTopologyNurbSpline* p0, int p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyNurbSpline* NurbSpline_Ctor(HCTopologyNurbSpline* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Ellipse_SetAxes(HCTopologyEllipse* p0, double p1, double p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Ellipse_SetAngles(HCTopologyEllipse* p0, double p1, double p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Ellipse_SetNormal(HCTopologyEllipse* p0, ed* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Ellipse_SetCenterAxis(HCTopologyEllipse* p0, ec* p1, ed* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyEllipse* Ellipse_Ctor(HCTopologyEllipse* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Helix_SetAxis(HCTopologyHelix* p0, ed* p1, double p2, double p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Helix_SetPitch(HCTopologyHelix* p0, double p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Helix_SetCenterAxis(HCTopologyHelix* p0, ec* p1, ed* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyHelix* Helix_Ctor(HCTopologyHelix* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Arc_SetNormalAngles(HCTopologyArc* p0, ed* p1, double p2, double p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Arc_SetCenterAxis(HCTopologyArc* p0, ec* p1, ed* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyArc* Arc_Ctor(HCTopologyArc* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Line_SetStart(HCTopologyLine* p0, ec* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Line_SetEnd(HCTopologyLine* p0, ec* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyLine* Line_Ctor(HCTopologyLine* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void NurbsFace_SetControlPoints(HCTopologyNurbsFace* p0, double* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void NurbsFace_SetUKnots(HCTopologyNurbsFace* p0, double* p1, ulong p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void NurbsFace_SetVKnots(HCTopologyNurbsFace* p0, double* p1, ulong p2);

    /// <summary>
    /// Unlike the other NurbsFace array setters, this takes two extra ints after the ulong.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void NurbsFace_SetWeights(HCTopologyNurbsFace* p0, double* p1, ulong p2, int p3, int p4);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void NurbsFace_SetDegree(HCTopologyNurbsFace* p0, int p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void NurbsFace_SetCounts(HCTopologyNurbsFace* p0, int p1, int p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyNurbsFace* NurbsFace_Ctor(HCTopologyNurbsFace* p0);

    /// <summary>
    /// Takes an HCTopologyNurbsFace*, the type that NurbsFace_Ctor and the NurbsFace setters above
    /// work on.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void RuledFace_SetNurbs(HCTopologyRuledFace* p0, HCTopologyNurbsFace* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void RuledFace_SetStart(HCTopologyRuledFace* p0, ec* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void RuledFace_SetEnd(HCTopologyRuledFace* p0, ec* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void RuledFace_SetEdges(HCTopologyRuledFace* p0, HCTopologyEdge* p1, HCTopologyEdge* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyRuledFace* RuledFace_Ctor(HCTopologyRuledFace* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void RevolveFace_SetAngles(HCTopologyRevolveFace* p0, double p1, double p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void RevolveFace_SetAxis(HCTopologyRevolveFace* p0, ec* p1, ed* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void RevolveFace_SetProfile(HCTopologyRevolveFace* p0, HCTopologyEdge* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyRevolveFace* RevolveFace_Ctor(HCTopologyRevolveFace* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CylindricalFace_SetAxis(HCTopologyCylindricalFace* p0, ed* p1, double p2, double p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void CylindricalFace_SetPoints(HCTopologyCylindricalFace* p0, ec* p1, ec* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyCylindricalFace* CylindricalFace_Ctor(HCTopologyCylindricalFace* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ConicalFace_SetAxis(HCTopologyConicalFace* p0, ed* p1, double p2, double p3);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ConicalFace_SetRadii(HCTopologyConicalFace* p0, double p1, double p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ConicalFace_SetHeight(HCTopologyConicalFace* p0, double p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ConicalFace_SetDirection(HCTopologyConicalFace* p0, ed* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void ConicalFace_SetOrigin(HCTopologyConicalFace* p0, ec* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyConicalFace* ConicalFace_Ctor(HCTopologyConicalFace* p0);

    /// <summary>
    /// The face and wire functions below take base pointer types such as HCTopologyFace*. C# has no
    /// implicit conversion between unrelated pointer types, so a pointer from PlanarFace_Ctor or
    /// another face constructor must be cast explicitly first.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyPlanarFace* PlanarFace_Ctor(HCTopologyPlanarFace* p0);

    /// <summary>
    /// The wire pointer must come from Wire_Ctor or be cast to HCTopologyWire* explicitly.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Face_AddWire(HCTopologyFace* p0, HCTopologyWire* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Face_SetReversed(HCTopologyFace* p0, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void SolidCoverFace_SetFace(HCTopologySolidCoverFace* p0, HCTopologyFace* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void SolidCoverFace_SetReversed(HCTopologySolidCoverFace* p0, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);

    /// <summary>
    /// SolidCoverFace_SetFace takes HCTopologyFace*, so any specific face type must be cast to it
    /// first.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologySolidCoverFace* SolidCoverFace_Ctor(HCTopologySolidCoverFace* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Topology_Transform(HCTopology* p0, HMatrix* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern float* HMatrix_GetElement(HMatrix* p0, int p1, int p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Wire_AddEdge(HCTopologyWire* p0, HCTopologyEdge* p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Wire_SetClosed(HCTopologyWire* p0, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool p1);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HCTopologyWire* Wire_Ctor(HCTopologyWire* p0);

    /// <summary>
    /// InternalDllMain and RawDllMain share the shape of a Windows DLL entry point: an instance
    /// handle, a uint reason and a reserved pointer. PostRawDllMainCtor and PostRawDllMainDtor
    /// below call RawDllMain with reasons 1 and 0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int AfxIsModuleDll();

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern HINSTANCE__* AfxGetInstanceHandleHelper();

    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);

    /// <summary>
    /// Declared in the same MethodImpl-only form as OdRefCounter_Value, with no DllImport. It
    /// returns an untyped pointer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void* _getFiberPtrId();

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void _amsg_exit(int p0);

    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void __security_init_cookie();

    /// <summary>
    /// Win32 Sleep suspends the calling thread for the given number of milliseconds.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// C runtime _cexit runs termination processing without ending the process.
    /// UninitializeDefaultDomain calls it only while ub is set.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void _cexit();

    /// <summary>
    /// Takes an _EXCEPTION_POINTERS*, the structure Windows hands to exception filters.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [System.Runtime.InteropServices.DllImportAttribute("", EntryPoint="", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    internal static extern void terminate();
    
    /// <summary>
    /// Reads the first eight bytes of *s as a pointer-sized value. Zero means nothing to free, so
    /// FreeArray is reached only for a nonzero pointer. Reading through long* assumes an 8-byte
    /// pointer at offset 0 of ak.
    /// </summary>
    internal static unsafe void FreeStorage(ak* s) {
        ulong num = (ulong)(*(long*)s);
        if (num != 0) {
            FreeArray((void*)num);
        }
    }

    /// <summary>
    /// Same logic for ai. C# picks between the two overloads from the static pointer type of the
    /// argument.
    /// </summary>
    internal static unsafe void FreeStorage(ai* s) {
        ulong num = (ulong)(*(long*)s);
        if (num != 0) {
            FreeArray((void*)num);
        }
    }

    /// <summary>
    /// Copies a managed string into the native CString at str. Null and "" both leave an emptied
    /// CString through CString_Empty and allocate nothing. Any other text goes into a
    /// null-terminated UTF-16 block in unmanaged memory, is handed to CString_Assign, and the block
    /// is freed right after, so it lives only for that one call. Example: "AB" needs (2 + 1) * 2 =
    /// 6 bytes.
    /// </summary>
    internal static unsafe void ToNativeString(string netStr, ATL.j* str) {
        if ((null == netStr) || string.IsNullOrEmpty(netStr)) {
            CString_Empty((ATL.bf*)(str));
            return;
        }
        char* __pnative_netStr;
        // StringToHGlobalUni allocates (length + 1) * 2 bytes and writes the text plus a
        // terminating zero char, which a char* consumer needs to find the end.
        System.IntPtr handle = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(netStr);
        void* __unsafe_ptr = (void*)handle;
        __pnative_netStr = (char*)(__unsafe_ptr);
        CString_Assign(str, __pnative_netStr);
        // Rebuilding an IntPtr from the same address gives FreeHGlobal exactly the handle
        // StringToHGlobalUni returned.
        System.IntPtr tmp = new System.IntPtr((void*)__pnative_netStr);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(tmp);
    }

    /// <summary>
    /// Reads the native CString back into a managed string. The emptiness check comes first, so an
    /// empty CString yields string.Empty and CString_GetString is never called for it. Otherwise
    /// new string(char*) copies chars up to the first zero into a fresh managed string, which stays
    /// valid after the CString changes or is destroyed.
    /// </summary>
    internal static unsafe void ToManagedString(ATL.j* str, ref string netStr) {
        if (CString_IsEmpty((ATL.bf*)(str))) {
            netStr = string.Empty;
            return;
        }
        netStr = new string(CString_GetString((ATL.bf*)(str)));
    }

    /// <summary>
    /// Only x and y move; z is never touched, and isTransUnit goes to wf as given. Example: pt (10,
    /// 20, 5) with OffSetX 100 and OffSetY -5 reaches wf as (110, 15, 5), then returns to (10, 20,
    /// 5). With HasOffSet false, wf sees pt exactly as passed in.
    /// </summary>
    internal static unsafe void ConvertPoint(VeldeVo.MainModel.CADCal.FileRange fileRange, ExportPoint* odPt, VeldeVo.Common.CADBase.CPoint3d pt, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool isTransUnit) {
        // wf is called with pt after the offsets are added to pt's fields; pt is then restored.
        var origX = pt.x;
        var origY = pt.y;
        // HasOffSet gates both axes together, so one axis cannot be shifted without the other.
        if (fileRange.HasOffSet) {
            pt.x = pt.x + fileRange.OffSetX;
            pt.y = pt.y + fileRange.OffSetY;
        }
        wf(odPt, pt, isTransUnit);
        // The saved values are written back instead of subtracting the offsets again. The restored
        // coordinates therefore match the saved ones bit for bit, even where adding and then
        // subtracting a double offset would round differently.
        pt.x = origX;
        pt.y = origY;
    }

    /// <summary>
    /// The cast to CWinApp* relies on the CWinApp part sitting at offset zero of
    /// CVeldeVoMainModelCADCalApp, so one address serves as both types.
    /// </summary>
    internal static unsafe void AppDestruct(CVeldeVoMainModelCADCalApp* s) {
        CWinApp_Dtor(((CWinApp*)(s)));
    }

    /// <summary>
    /// The int from CWinApp_InitInstance is discarded, so this returns 1 whatever the base
    /// initialization reports.
    /// </summary>
    internal static unsafe int AppInitInstance(CVeldeVoMainModelCADCalApp* s) {
        CWinApp_InitInstance(((CWinApp*)(s)));
        return 1;
    }

    /// <summary>
    /// Returns the fixed value 5000 for every app and never reads s.
    /// </summary>
    internal static unsafe uint GetApplicationRecoveryPingInterval(CWinApp* s) {
        return 5000;
    }

    /// <summary>
    /// Returns null without reading s; GetApplicationRestartFlags below likewise returns 0 for any
    /// app.
    /// </summary>
    internal static unsafe void* GetApplicationRecoveryParameter(CWinApp* s) {
        return null;
    }

    internal static unsafe uint GetApplicationRestartFlags(CWinApp* s) {
        return 0;
    }

    internal static unsafe void ObjectDump(CObject* s, CDumpContext* dc) {
    }

    internal static unsafe void ObjectAssertValid(CObject* s) {
    }

    internal static unsafe void ObjectSerialize(CObject* s, CArchive* ar) {
    }

    internal static unsafe void OperatorDeletePlacement(void* A_0, void* A_1) {
    }

    /// <summary>
    /// Returns 0 and touches no state.
    /// </summary>
    internal static int _AfxInitManaged() {
        return 0;
    }

    /// <summary>
    /// &amp;yy gives a function pointer only if yy is a static method. The cast to
    /// delegate*&lt;void&gt; requires it to take no arguments and return nothing, the shape
    /// _atexit_m receives.
    /// </summary>
    internal static unsafe void RegisterExitCallback() {
        _atexit_m((delegate*<void>)(&yy));
    }

    /// <summary>
    /// Both DestroyString overloads forward s with the fixed arguments true and 0. C# chooses
    /// between them by whether s is a std.br* or a std.bs*.
    /// </summary>
    internal static unsafe void DestroyString(std.br* s) {
        zq(s, true, 0);
    }

    internal static unsafe void DestroyString(std.bs* s) {
        aam(s, true, 0);
    }

    /// <summary>
    /// Calls RawDllMain with a null instance, reason 1 and a null reserved pointer, then returns s
    /// unchanged so the call can stand where a constructor result is expected. PostRawDllMainDtor
    /// makes the matching call with reason 0, so construction and destruction bracket the two
    /// reasons.
    /// </summary>
    internal static unsafe PostRawDllMain* PostRawDllMainCtor(PostRawDllMain* s) {
        RawDllMain(((HINSTANCE__*)(null)), 1, ((void*)(null)));
        return s;
    }

    internal static unsafe void PostRawDllMainDtor() {
        RawDllMain(((HINSTANCE__*)(null)), 0, ((void*)(null)));
    }

    /// <summary>
    /// Returns false only when __native_dllmain_reason is 1 or 0; every other value gives true.
    /// Examples: uint.MaxValue returns true at the first test, 1 or 0 returns false, and 2 or 3
    /// returns true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode() {
        int tmp;
        // uint.MaxValue is the one value that returns true before the reason is compared with 1
        // and 0.
        if (__native_dllmain_reason == uint.MaxValue) {
            tmp = 0;
        }
        else {
            tmp = 1;
        }
        if (((byte)(tmp)) == 0) {
            return true;
        }
        int tmp0;
        // The nested tests send 1 and 0 to false and any other reason to true.
        if (((byte)((__native_dllmain_reason == 1) ? 1 : 0)) == 0) {
            if (((byte)((__native_dllmain_reason == 0) ? 1 : 0)) == 0) {
                tmp0 = 1;
            }
            else {
                tmp0 = 0;
            }
        }
        else {
            tmp0 = 0;
        }
        bool tmp1 = ((byte)(tmp0)) != 0;
        return tmp1;
    }

    /// <summary>
    /// The message names the primary failure. innerException is the first error and nestedException
    /// the one raised while cleaning up, so both reach the handler. Cleanup passes null for
    /// nestedException when what it caught was not a System.Exception.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException) {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Both ThrowModuleLoadException overloads always throw and never return, so nothing after a
    /// call to them runs.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage) {
        throw new b.ModuleLoadException(errorMessage);
    }

    /// <summary>
    /// innerException may be null; Initialize passes null when the caught object is not a
    /// System.Exception.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException) {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// InitializeUninitializer registers DomainUnload through this.
    /// </summary>
    internal static void RegisterModuleUninitializer(System.EventHandler handler) {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Ignores the cookie and always returns 0. The KeepAlive call on a boxed int.MaxValue changes
    /// no state that any method here reads. UninitializeDefaultDomain has the same void*-to-int
    /// shape.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe int DoNothing(void* cookie) {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when either condition holds: abd() returns true while tu is false, or abe() returns
    /// true while tx is false and __native_startup_state is uninitialized. Example: once
    /// UninitializeDefaultDomain has run with ub set, tu and tx are false and the state is
    /// uninitialized, so this turns true again as soon as abd() or abe() does.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsInitialization() {
        int tmp;
        if ((abd() && !tu) || (abe() && !tx && __native_startup_state == __enative_startup_state.uninitialized)) {
            tmp = 1;
        }
        else {
            tmp = 0;
        }
        bool tmp0 = ((byte)(tmp)) != 0;
        return tmp0;
    }

    /// <summary>
    /// Returns tw unchanged; no other logic decides the answer.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsUninitialization() {
        bool tmp = tw;
        return tmp;
    }

    /// <summary>
    /// Writing 0 makes DomainUnload a no-op until something sets initialized to a nonzero value.
    /// </summary>
    internal static void InitInitialized() {
        initialized = 0;
    }

    /// <summary>
    /// Writing 0 reopens DomainUnload's once-only gate, so the next unload with initialized nonzero
    /// runs teardown again.
    /// </summary>
    internal static void InitUninitialized() {
        uninitialized = 0;
    }

    internal static void InitIsDefaultDomain() {
        isDefaultDomain = false;
    }

    /// <summary>
    /// The four Progress.State resets are independent of one another and of the int flags, so
    /// calling them leaves DomainUnload's gates exactly as they were.
    /// </summary>
    internal static void InitVtablesState() {
        initializedVtables = b.Progress.State.NotStarted;
    }

    internal static void InitPerProcessState() {
        initializedPerProcess = b.Progress.State.NotStarted;
    }

    internal static void InitPerAppDomainState() {
        initializedPerAppDomain = b.Progress.State.NotStarted;
    }

    internal static void InitNativeState() {
        initializedNative = b.Progress.State.NotStarted;
    }

    /// <summary>
    /// Stores this step's failure message in the GC root of s before calling abh. If abh throws,
    /// any handler that reads GcRootGet(s), as Initialize's catch blocks do, reports this step
    /// rather than an earlier one.
    /// </summary>
    [System.Security.SecurityCriticalAttribute()]
    internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* s) {
        GcRootAssign(((eg*)(s)), "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        abh();
    }

    /// <summary>
    /// Same pattern: the message is set first and DomainUnload is registered afterwards, so a
    /// failure during registration is reported with this text.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void InitializeUninitializer(b.LanguageSupport* s) {
        GcRootAssign(((eg*)(s)), "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(DomainUnload));
    }

    /// <summary>
    /// Runs _app_exit_callback. DomainUnload and Cleanup both call this before deciding whether aby
    /// runs.
    /// </summary>
    [System.Security.SecurityCriticalAttribute()]
    internal static void UninitializeAppDomain() {
        _app_exit_callback();
    }

    /// <summary>
    /// Order matters here. _exit_callback runs first and tu is cleared. Only while ub is set does
    /// it run _cexit, reset the startup state to uninitialized and clear ub, so a second call finds
    /// ub false and skips _cexit. tx is cleared last, 0 is always returned, and the cookie is never
    /// read.
    /// </summary>
    [System.Security.SecurityCriticalAttribute()]
    internal static unsafe int UninitializeDefaultDomain(void* cookie) {
        _exit_callback();
        tu = false;
        if (ub) {
            _cexit();
            __native_startup_state = __enative_startup_state.uninitialized;
            ub = false;
        }
        tx = false;
        return 0;
    }

    /// <summary>
    /// Runs app-domain teardown at most once per reset of the two int flags. Nothing happens while
    /// initialized is 0, and Interlocked.Exchange lets only the first caller that finds
    /// uninitialized at 0 go on. That caller decrements ty and always runs the app-domain
    /// callbacks, but aby runs only when the decrement reaches 0. Example: ty going from 2 to 1
    /// runs only the callbacks; going from 1 to 0 also runs aby.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethodAttribute(), System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Security.SecurityCriticalAttribute()]
    internal static void DomainUnload(object source, System.EventArgs arguments) {
        if (initialized != 0) {
            if (System.Threading.Interlocked.Exchange(ref uninitialized, 1) == 0) {
                // The decrement result is captured before UninitializeAppDomain runs, so whether
                // aby runs depends on the count at that moment even if the callbacks change ty.
                bool tmp = System.Threading.Interlocked.Decrement(ref ty) == 0;
                UninitializeAppDomain();
                if (tmp) {
                    aby();
                }
            }
        }
    }

    /// <summary>
    /// Reverses the Interlocked.Increment of ty that Initialize performs before calling abv:
    /// decrements ty, runs the app-domain callbacks, and calls aby if the count reaches 0. Unlike
    /// DomainUnload it has no once-only gate. Anything thrown along the way is rethrown as a nested
    /// module-load exception with innerException as the primary cause, so the first error is not
    /// lost.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success), System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void Cleanup(b.LanguageSupport* s, System.Exception innerException) {
        try {
            bool tmp = System.Threading.Interlocked.Decrement(ref ty) == 0;
            UninitializeAppDomain();
            if (tmp) {
                aby();
            }
        }
        catch (System.Exception nestedException) {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch {
            // The parameterless catch takes whatever the typed catch did not, and reports it with
            // a null nested exception.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// LanguageSupportCtor and LanguageSupportDtor only create and free the GC root kept in the
    /// first eight bytes of s. The root must exist before Initialize or any GcRootAssign touches s,
    /// and LanguageSupportDtor must be the last call on it.
    /// </summary>
    [System.Security.SecurityCriticalAttribute()]
    internal static unsafe b.LanguageSupport* LanguageSupportCtor(b.LanguageSupport* s) {
        GcRootCtor(((eg*)(s)));
        return s;
    }

    [System.Security.SecurityCriticalAttribute()]
    internal static unsafe void LanguageSupportDtor(b.LanguageSupport* s) {
        GcRootDtor(((eg*)(s)));
    }

    /// <summary>
    /// Runs abv with load-failure reporting. The root of s first receives a generic failure
    /// message, ty is incremented inside a constrained finally, then abv runs. On any throw,
    /// Cleanup reverses the increment only if it happened, and a ModuleLoadException is raised with
    /// whatever message the root holds at that moment. That is the generic text unless a later
    /// GcRootAssign on s replaced it.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute(), System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Initialize(b.LanguageSupport* s) {
        bool preparedMethodCall = false;
        // PrepareConstrainedRegions marks the try that follows as a constrained execution region,
        // so the runtime prepares its handler code ahead of time.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            GcRootAssign(((eg*)(s)), "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // With the try left empty, the increment and the flag both run in the finally, which a
            // thread abort does not interrupt. ty is therefore incremented exactly when
            // preparedMethodCall becomes true.
            try {
            }
            finally {
                System.Threading.Interlocked.Increment(ref ty);
                preparedMethodCall = true;
            }
            abv(s);
        }
        catch (System.Exception innerException) {
            // Cleanup is skipped when the failure came before the increment, so ty is never
            // decremented for a load that was never counted.
            if (preparedMethodCall) {
                Cleanup(s, innerException);
            }
            // GcRootGet returns the message most recently assigned to s. If
            // InitializeDefaultAppDomain had been called on this s before the throw, its appdomain
            // message is reported instead of the generic one. If Cleanup itself throws, its nested
            // exception propagates and this line is not reached.
            ThrowModuleLoadException(GcRootGet(((eg*)(s))), innerException);
        }
        catch {
            if (preparedMethodCall) {
                Cleanup(s, null);
            }
            ThrowModuleLoadException(GcRootGet(((eg*)(s))), null);
        }
    }

    /// <summary>
    /// Allocates a normal-type GCHandle with no target and stores its raw value in the first eight
    /// bytes of s. GcRootAssign and GcRootGet later rebuild the handle from those bytes, and it
    /// keeps any later target alive until GcRootDtor frees it. s must point to at least eight
    /// writable bytes.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe eg* GcRootCtor(eg* s) {
        System.IntPtr handle = ((System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(null)));
        *(long*)(s) = (long)handle.ToPointer();
        return s;
    }

    /// <summary>
    /// Frees the handle and writes 0 back, so the slot never holds a freed handle. Converting that
    /// zero IntPtr to a GCHandle throws InvalidOperationException, so GcRootAssign and GcRootGet
    /// must not be called on s after this.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void GcRootDtor(eg* s) {
        System.IntPtr h = new System.IntPtr(*(long*)(s));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(h));
        handle.Free();
        *(long*)(s) = 0;
    }

    /// <summary>
    /// Replaces the handle's target with t and returns s, so calls can be chained. The previous
    /// string is no longer kept alive through this handle, and passing null makes GcRootGet return
    /// null.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe eg* GcRootAssign(eg* s, string t) {
        System.IntPtr h = new System.IntPtr(*(long*)(s));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(h));
        handle.Target = t;
        return s;
    }

    /// <summary>
    /// GcRootAssign accepts only strings, so the cast yields either the last assigned string or
    /// null when nothing has been assigned since GcRootCtor.
    /// </summary>
    [System.Security.SecuritySafeCriticalAttribute()]
    internal static unsafe string GcRootGet(eg* s) {
        System.IntPtr h = new System.IntPtr(*(long*)(s));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)(h));
        return ((string)(handle.Target));
    }

    /// <summary>
    /// Returns a boxed GCHandle rebuilt from lockHandle, or null when lockHandle is null. The
    /// ValueType return type lets a single result carry both outcomes.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe System.ValueType GetLockHandle() {
        if (lockHandle != null) {
            System.IntPtr h = new System.IntPtr(lockHandle);
            return ((System.ValueType)(System.Runtime.InteropServices.GCHandle.FromIntPtr(h)));
        }
        return null;
    }

    /// <summary>
    /// lockHandle is cleared to 0 before acl receives value, so GetLockHandle returns null right
    /// after that write.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe void SetLockObject(object value) {
        lockHandle = ((void*)(0));
        acl(value);
    }

    /// <summary>
    /// True exactly when acm() returns non-null. AddLockRef, InitializeLock, LockIfAvailable and
    /// UnlockIfAvailable all check this first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute(), System.Security.SecuritySafeCriticalAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool LockObjectExists() {
        int tmp;
        if (acm() == null) {
            tmp = 0;
        }
        else {
            tmp = 1;
        }
        bool tmp0 = ((byte)(tmp)) != 0;
        return tmp0;
    }

    /// <summary>
    /// Creates the lock object lazily. When none exists, a new object goes to SetLockObject and the
    /// count restarts at 0; then the count is incremented. Example: the first call creates the
    /// object and leaves the count at 1, and a second call finds it and raises the count to 2.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static void AddLockRef() {
        if (!LockObjectExists()) {
            SetLockObject(new object());
            lockRefCount = 0;
        }
        lockRefCount = lockRefCount + 1;
    }

    /// <summary>
    /// When the count lands on 0, acn is called. Example: from 2 the count drops to 1 and nothing
    /// else happens; from 1 it drops to 0 and acn runs.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static void RemoveLockRef() {
        lockRefCount = lockRefCount + -1;
        if (lockRefCount == 0) {
            acn();
        }
    }

    /// <summary>
    /// Monitor.Enter throws ArgumentNullException when acm() returns null, so callers unsure
    /// whether a lock object exists use LockIfAvailable instead.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static void EnterLock() {
        System.Threading.Monitor.Enter(acm());
    }

    /// <summary>
    /// Monitor.Exit throws SynchronizationLockException if the calling thread does not own the
    /// monitor. Each call must therefore follow an EnterLock on the same thread while acm() returns
    /// the same object.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static void ExitLock() {
        System.Threading.Monitor.Exit(acm());
    }

    /// <summary>
    /// Returns true only when it actually entered the monitor; that result tells the caller whether
    /// an exit is owed later.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool LockIfAvailable() {
        bool lockTaken = false;
        if (LockObjectExists()) {
            EnterLock();
            lockTaken = true;
        }
        return lockTaken;
    }

    /// <summary>
    /// Checks for the lock object again rather than taking the LockIfAvailable result. The object
    /// returned by acm() must therefore stay the same between the enter and this exit.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool UnlockIfAvailable() {
        bool releaseLock = false;
        if (LockObjectExists()) {
            ExitLock();
            releaseLock = true;
        }
        return releaseLock;
    }

    /// <summary>
    /// Takes a reference through AddLockRef and reports whether a lock object now exists; it never
    /// enters the monitor. ReleaseLock gives the reference back through RemoveLockRef.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool InitializeLock() {
        bool locked = false;
        AddLockRef();
        locked = LockObjectExists();
        return locked;
    }

    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static void ReleaseLock() {
        RemoveLockRef();
    }

    /// <summary>
    /// Sets up a 256-byte block and returns 1 only when InitializeLock reports true; otherwise it
    /// allocates nothing and returns 0. The block address is encoded with EncodePointer, both uj
    /// and uk receive that encoded value, and ui gets 32: 256 bytes divided by 8 bytes per function
    /// pointer in a 64-bit process.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe int _initatexit_m() {
        bool enter = true;
        int success = 0;
        if (InitializeLock() == enter) {
            // AllocHGlobal throws OutOfMemoryException instead of returning zero when it cannot
            // allocate, and the memory it returns is not cleared.
            System.IntPtr handle = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            uj = (delegate*<void>*)EncodePointer(handle.ToPointer());
            uk = uj;
            ui = 32;
            success = 1;
        }
        return success;
    }

    /// <summary>
    /// Same setup as _initatexit_m, but for the three app-domain fields. It returns 1 even when
    /// InitializeLock is false, in which case those fields keep their previous values.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe int _initatexit_app_domain() {
        bool enter = true;
        if (InitializeLock() == enter) {
            System.IntPtr handle = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(handle.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }

    /// <summary>
    /// Returns the handle of the module that defines b.ThisModule. ResolveMethod uses it as the
    /// scope for token lookup.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static System.ModuleHandle ThisModuleHandle() {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the bits of the function pointer as a metadata token. The value is narrowed to int,
    /// resolved against this module to a RuntimeMethodHandle, and the method's native entry address
    /// comes back as a function pointer. ResolveMethodHandle throws ArgumentOutOfRangeException
    /// when the token is not a valid method token for this module.
    /// </summary>
    [System.Security.SecurityCriticalAttribute(), System.Diagnostics.DebuggerStepThroughAttribute()]
    internal static unsafe delegate*<void*> ResolveMethod(delegate*<void*> methodToken) {
        System.RuntimeMethodHandle method;
        System.IntPtr p;
        System.ModuleHandle moduleHandle = ThisModuleHandle();
        // Only the low 32 bits survive the cast to int. A metadata token is 32 bits wide, so no
        // part of a valid token is lost.
        method = moduleHandle.ResolveMethodHandle((int)(System.IntPtr)(void*)methodToken);
        p = method.GetFunctionPointer();
        return (delegate*<void*>)p.ToPointer();
    }
}
