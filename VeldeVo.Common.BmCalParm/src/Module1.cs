/*
 * Provides runtime support for this module. It keeps GC handle slots that let native memory refer
 * to managed strings, and a counted lock object used by the exit-list setup. It also allocates
 * exit-list buffers stored as encoded pointers, forwards array construction and destruction
 * helpers, and resolves method tokens to native entry points.
 */
using ATL;
using VeldeVo.Common.BmCalParm;
using VeldeVo.Common.CADBase;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Hosting;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Policy;
using System.Threading;

internal partial class Module1
{
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    [FixedAddressValueType]
    internal static unsafe void* stateHandle;
    [FixedAddressValueType]
    internal static int lockDepth;
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    [DllImport("KERNEL32.dll", EntryPoint="EncodePointer"), SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical]
    public static extern unsafe void* EncodePointer(void* _Ptr);
    /// <summary>
    /// The slot must already hold a handle from AllocHandle. The string becomes its target,
    /// replacing any earlier one, and h is returned.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe GcHandleSlot* StoreStringInHandle(GcHandleSlot* h, string t)
    {
        IntPtr ptr = new IntPtr(*(long*) h);
        GCHandle handle = (GCHandle) ptr;
        handle.Target = t;
        return h;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeHandle(GcHandleSlot* h)
    {
        // Frees the handle first and then zeroes the slot, so a released slot reads as 0.
        IntPtr ptr = new IntPtr(*(long*) h);
        ((GCHandle) ptr).Free();
        *((long*) h) = 0L;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe GcHandleSlot* AllocHandle(GcHandleSlot* h)
    {
        // Allocates a normal handle with no target and writes its 8-byte value into the slot;
        // StoreStringInHandle fills it and FreeHandle releases it.
        IntPtr ptr = (IntPtr) GCHandle.Alloc(null);
        *((long*) h) = (long) ptr.ToPointer();
        return h;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
    {
        // Widens count to ulong and forwards to the ulong overload. Under the unchecked cast a
        // count of -1 becomes 18446744073709551615, so callers pass non-negative counts.
        __ehvec_dtor(ptr, size, (ulong) count, destructor);
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void __ehvec_ctor(void* ptr, ulong size, int count, delegate*<void*, void> constructor, delegate*<void*, void> destructor)
    {
        __ehvec_ctor(ptr, size, (ulong) count, constructor, destructor);
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe System.ValueType GetStateValue()
    {
        // Returns null while stateHandle is unset; otherwise it boxes the GCHandle built from it.
        if (stateHandle != null)
        {
            IntPtr ptr = new IntPtr(stateHandle);
            return (System.ValueType) GCHandle.FromIntPtr(ptr);
        }
        return null;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void ReplaceStateValue(object value)
    {
        stateHandle = (void*) 0;
        fpm(value);
    }

    [DebuggerStepThrough, SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasLockObject()
    {
        if (fpn() != null)
        {
            return true;
        }
        return false;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void AcquireLockCount()
    {
        if (!HasLockObject())
        {
            ReplaceStateValue(new object());
            lockDepth = 0;
        }
        // lockDepth counts nested acquires: two calls leave it at 2, and two ReleaseLockCount
        // calls bring it back to 0.
        lockDepth++;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void ReleaseLockCount()
    {
        lockDepth--;
        // Only the release that brings the count to 0 calls fpo; earlier releases just decrement.
        if (lockDepth == 0)
        {
            fpo();
        }
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void EnterLock()
    {
        Monitor.Enter(fpn());
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void ExitLock()
    {
        Monitor.Exit(fpn());
    }

    [SecurityCritical, DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryEnterLock()
    {
        // Returns false without blocking when there is no lock object; otherwise Monitor.Enter
        // waits until the lock is free.
        bool flag = false;
        if (HasLockObject())
        {
            EnterLock();
            flag = true;
        }
        return flag;
    }

    [DebuggerStepThrough, SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryExitLock()
    {
        bool flag = false;
        if (HasLockObject())
        {
            ExitLock();
            flag = true;
        }
        return flag;
    }

    [DebuggerStepThrough, SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeLockObject()
    {
        AcquireLockCount();
        return HasLockObject();
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void ReleaseLock()
    {
        ReleaseLockCount();
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int num = 0;
        // Allocates 256 bytes, room for 32 slots of 8 bytes. It stores the same encoded pointer in
        // eej and een and 32 in eek, and returns 1 only then, or 0 when no lock object was
        // obtained.
        if (InitializeLockObject() == flag)
        {
            IntPtr ptr = Marshal.AllocHGlobal(0x100);
            eej = (delegate*<void>*) EncodePointer(ptr.ToPointer());
            een = eej;
            eek = 0x20L;
            num = 1;
        }
        return num;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        bool flag = true;
        // Does the same setup into the app-domain fields, with begin equal to end so the list
        // starts empty. Unlike _initatexit_m, it returns 1 even when no lock object was obtained.
        if (InitializeLockObject() == flag)
        {
            IntPtr ptr = Marshal.AllocHGlobal(0x100);
            __onexitbegin_app_domain = (delegate*<void>*) EncodePointer(ptr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 0x20L;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(Module1).Module.ModuleHandle;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        IntPtr ptr;
        RuntimeMethodHandle handle2;
        ModuleHandle handle = GetThisModuleHandle();
        // The pointer's value is taken as a metadata token of this module: it is cast to int and
        // resolved to a method handle, and that method's function pointer is returned.
        handle2 = handle.ResolveMethodHandle((int) methodToken);
        ptr = handle2.GetFunctionPointer();
        return (delegate*<void*>) ptr.ToPointer();
    }
}
