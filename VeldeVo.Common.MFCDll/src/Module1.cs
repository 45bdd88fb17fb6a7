using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using ATL;

/// <summary>
/// The native half of the mixed assembly, as far as managed code can stand for it: the key calls
/// go to the key reader, CString calls to the managed CPmStr. The CVeldeVoInfo calls stay declarations
/// of the native half, which lived in this same DLL; nothing reaches them while
/// VeldeVoIdInfo.m_pData stays null.
/// </summary>
internal static unsafe class Module1
{
    //加密锁管理器在PMKernelRockey里，没有本地对象
    internal static CPMKernelRockeyManager* CPMKernelRockeyManager_ptr__cdecl_getKRMan_void_()
    {
        return null;
    }

    internal static int int__thiscall_CPMKernelRockeyManager__CheckHasRockey_void_(CPMKernelRockeyManager* t)
    {
        return PMKernelRockey.CPMKernelRockeyManager.getKRMan().CheckHasRockey();
    }

    internal static int int__thiscall_CPMKernelRockeyManager__DoShowRockeyInfo_void_(CPMKernelRockeyManager* t)
    {
        return PMKernelRockey.CPMKernelRockeyManager.getKRMan().DoShowRockeyInfo();
    }

    internal static void void__cdecl_CPmLockMan__Release_void_()
    {
        PMKernelRockey.CPMKernelRockeyManager.getKRMan().Release();
    }

    //统计程序每次调用单独启动，没有要释放的
    internal static void void___cdecl__CSensorsAnalyticsExe_Release_0()
    {
    }

    //启动外部程序(相对路径在本程序集目录下)；程序不存在时返回false
    internal static bool StartExe(string sExe, string sArgs)
    {
        sExe = Path.Combine(Path.GetDirectoryName(typeof(Module1).Assembly.Location), sExe);
        if (!File.Exists(sExe))
            return false;
        Process.Start(sExe, sArgs);
        return true;
    }

    internal static void CString__operator_assign(NativeStringHandle* target, NativeStringHandle* source)
    {
        CPmStr.op_Assign((CPmStr*)target, (CPmStr*)source);
    }

    internal static void void__thiscall_CString__CString___void_Z(NativeStringHandle* handle)
    {
        CPmStr.op_Destruct((CPmStr*)handle);
    }

    internal static bool bool__thiscall_CSimpleStringT__IsEmpty_void_(NativeStringData* str)
    {
        return ((CPmStr*)str)->IsEmpty();
    }

    internal static char* char_ptr__thiscall_CSimpleStringT__GetString_void_(NativeStringData* str)
    {
        return ((CPmStr*)str)->GetString();
    }

    [DllImport("VeldeVo.Common.MFCDll.dll")]
    internal static extern bool bool__thiscall_CVeldeVoInfo__IsMokuaiHasPrivilege_int_(CVeldeVoInfo* t, int iMokuaiPos);

    [DllImport("VeldeVo.Common.MFCDll.dll")]
    internal static extern void void__thiscall_CVeldeVoInfo__ClearAllMokuaiPrivilege_void_(CVeldeVoInfo* t);

    [DllImport("VeldeVo.Common.MFCDll.dll")]
    internal static extern void void__thiscall_CSoftInfoBase__BaseInit_int_(CSoftInfoBase* t, int i);

    [DllImport("VeldeVo.Common.MFCDll.dll")]
    internal static extern bool bool__thiscall_CVeldeVoInfo__ZZUserHasValidSubModuleAuthorizeInfo_bool_(CVeldeVoInfo* t);

    [DllImport("VeldeVo.Common.MFCDll.dll")]
    internal static extern bool bool__thiscall_CVeldeVoInfo__LockHasValidSubModuleAuthorizeInfo_void_(CVeldeVoInfo* t);

    [DllImport("VeldeVo.Common.MFCDll.dll")]
    internal static extern bool bool__thiscall_CVeldeVoInfo__LockHasModuleAuthorizeInfo_int_(CVeldeVoInfo* t, int iModuleId);
}
