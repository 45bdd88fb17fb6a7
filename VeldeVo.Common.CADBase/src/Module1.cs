/*
 * Bridges managed and native code: it copies managed border and area arrays into native targets,
 * moves raw element ranges between buffers, allocates and frees native storage, and supplies small
 * accessors for native vectors, lists and a node-based container keyed by window handles. The
 * range copiers convert element counts to bytes by element width. When source and destination
 * share one buffer, they use a memmove routine that checks its arguments first; otherwise they
 * call a separate copy routine. The sized allocators for chars, node arrays and pointer arrays
 * turn any count whose byte size would overflow into ulong.MaxValue. They send requests of 4096
 * bytes or more to ebj and smaller nonzero ones to @new, and return null for zero. Destroy methods
 * take a flags word whose bit 0 decides whether the object's own storage is deleted after
 * teardown. The node helpers read fixed offsets: links at 0, 8 and 16 and the value at 32, inside
 * 48-byte nodes.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Hands each border's m_pImp, in index order from 0, to dtl together with the same native
    /// target arrTo. An empty array makes no calls, and a null array throws NullReferenceException
    /// at the Length test. That test guards the do-while, so element 0 of an empty array is never
    /// read.
    /// </summary>
    internal static void CopyBordersToNative(VeldeVo.Common.CADBase.CBorder[] arrFrom, cc* arrTo)
    {
        int index = 0;
        if (0 < arrFrom.Length)
        {
            do
            {
                dtl(arrTo, arrFrom[index].m_pImp);
                index++;
            }
            while (index < arrFrom.Length);
        }
    }

    /// <summary>
    /// Same pattern as CopyBordersToNative, for areas: each element's m_pImp goes to dto in index
    /// order, and an empty array makes no calls.
    /// </summary>
    internal static void CopyAreasToNative(VeldeVo.Common.CADBase.CArea[] arrFrom, cd* arrTo)
    {
        int index = 0;
        if (0 < arrFrom.Length)
        {
            do
            {
                dto(arrTo, arrFrom[index].m_pImp);
                index++;
            }
            while (index < arrFrom.Length);
        }
    }

    /// <summary>
    /// Passes 0 as dty's second argument; DestroyVectorStorage makes the same call before it
    /// optionally deletes the 24-byte object.
    /// </summary>
    internal static void DestroyNativeVector(eq* _Wrapped)
    {
        dty(_Wrapped, 0);
    }

    internal static void CopyDoubleRangeStub([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, double* pDest, ulong nBufLen, double* pSource, ulong nCount)
    {
    }

    /// <summary>
    /// nBufLen and nCount are element counts, scaled here by 8 bytes per double. For example, a
    /// 10-element buffer and 4 elements give an 80-byte capacity and 32 bytes to copy. A zero count
    /// returns without any call.
    /// </summary>
    internal static void CopyDoubleRange(double* pDest, ulong nBufLen, double* pSource, ulong nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        if (nCount > 0)
        {
            // A shared buffer means the ranges may overlap, so this path goes through the
            // memmove-based routine; separate buffers go to dun. The status code from either call
            // is discarded here.
            if (bSameBuffer)
            {
                SafeMoveMemory(pDest, nBufLen * 8, pSource, nCount * 8);
            }
            else
            {
                dun(pDest, nBufLen * 8, pSource, nCount * 8);
            }
        }
    }

    internal static void DestroyNativeList(ep* _Wrapped)
    {
        duf(_Wrapped, 0);
    }

    internal static void CopyPoint3dRangeStub([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, AcGePoint3d* pDest, ulong nBufLen, AcGePoint3d* pSource, ulong nCount)
    {
    }

    /// <summary>
    /// Sizes are in bytes, and the checks run in a fixed order. A zero source size returns 0 at
    /// once, even when the pointers are null. A null destination or source sets errno to 22, calls
    /// _invalid_parameter_noinfo and returns 22. A destination smaller than the source, e.g. 16
    /// bytes against 24, sets errno to 34 and returns 34 with nothing copied. Only when all checks
    /// pass does memmove run, and it copies overlapping ranges correctly. ValidatedMoveMemory,
    /// CheckedMoveMemory, GuardedMoveMemory and BoundedMoveMemory have the same body.
    /// </summary>
    internal static int SafeMoveMemory(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        if (_SourceSize == 0)
        {
            return 0;
        }

        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// Scales counts by 24 bytes per AcGePoint3d (three doubles), so 5 points become 120 bytes.
    /// Otherwise it follows CopyDoubleRange.
    /// </summary>
    internal static void CopyPoint3dRange(AcGePoint3d* pDest, ulong nBufLen, AcGePoint3d* pSource, ulong nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        if (nCount > 0)
        {
            if (bSameBuffer)
            {
                SafeMoveMemory(pDest, nBufLen * 24, pSource, nCount * 24);
            }
            else
            {
                dun(pDest, nBufLen * 24, pSource, nCount * 24);
            }
        }
    }

    /// <summary>
    /// Returns the same address; no offset is applied.
    /// </summary>
    internal static CObject* CastToBaseObject(CObject* _Wrapped)
    {
        return _Wrapped;
    }

    /// <summary>
    /// Frees p with delete and no size argument, unlike the destroy helpers below, which pass an
    /// explicit byte count.
    /// </summary>
    internal static void FreeMemory(void* p)
    {
        delete(p);
    }

    internal static void SerializeObjectStub(CObject* _This, CArchive* ar)
    {
    }

    /// <summary>
    /// Maps a status code. 0 and 80 are returned unchanged. 12 leaves the switch and reaches
    /// AfxThrowMemoryException, and any other code calls AfxThrowInvalidArgException. Since MFC
    /// throw helpers do not return, only the first two cases come back to the caller.
    /// </summary>
    internal static int AfxCrtErrorCheck(int error)
    {
        switch (error)
        {
        case 0:
        case 80:
            return error;
        case 12:
            break;
        default:
            AfxThrowInvalidArgException();
            break;
        }

        AfxThrowMemoryException();
        return error;
    }

    /// <summary>
    /// Unlike the range copiers, this passes dun's int result through AfxCrtErrorCheck, so a code
    /// other than 0 or 80 becomes an MFC exception instead of being ignored.
    /// </summary>
    internal static void CheckedCopyBytes(void* _S1, ulong _S1max, void* _S2, ulong _N)
    {
        AfxCrtErrorCheck(dun(_S1, _S1max, _S2, _N));
    }

    /// <summary>
    /// Returns the supplied address; no memory is allocated.
    /// </summary>
    internal static void* PlacementNew(ulong _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Compares the byte count that gic reports with the count requested. Any shorter read,
    /// including zero, raises AfxThrowArchiveException(3, null), so callers either get all nCount
    /// bytes or an exception.
    /// </summary>
    internal static void ReadArchiveBytes(CArchive* ar, void* lpBuf, uint nCount)
    {
        if (gic(ar, lpBuf, nCount) != nCount)
        {
            AfxThrowArchiveException(3, null);
        }
    }

    internal static void ValidateObjectStub(CObject* _This)
    {
    }

    internal static void DumpObjectStub(CObject* _This, CDumpContext* dc)
    {
    }

    internal static void AssertObjectStub(CObject* _This)
    {
    }

    /// <summary>
    /// Tears the object down with gid, then frees its 144 bytes only when bit 0 of flags is set.
    /// With bit 0 clear, only the teardown runs. Either way _This is returned, and after deletion
    /// it no longer points to live memory.
    /// </summary>
    internal static void* DestroyBorder(CGeBorder* _This, uint flags)
    {
        gid(_This);
        if ((flags & 1) != 0)
        {
            delete(_This, 144ul);
        }
        return _This;
    }

    /// <summary>
    /// Base teardown: passes the object, viewed as AcGeEntity3d, to gik. DestroyCurve3dBase,
    /// DestroyLinearEnt3dBase and DestroyCircArc3dBase make the same call.
    /// </summary>
    internal static void DestroyLine3dBase(AcGeLine3d* _Wrapped)
    {
        gik((AcGeEntity3d*)_Wrapped);
    }

    /// <summary>
    /// Passes the fixed arguments 0 and -1 to dvm; ClearNativeContainer and
    /// ClearNativeContainerBase pass the same pair to dwm.
    /// </summary>
    internal static void ClearNativeArray(ey* _Wrapped)
    {
        dvm(_Wrapped, 0L, -1L);
    }

    internal static void DestroyCurve3dBase(AcGeCurve3d* _Wrapped)
    {
        gik((AcGeEntity3d*)_Wrapped);
    }

    internal static void DestroyLinearEnt3dBase(AcGeLinearEnt3d* _Wrapped)
    {
        gik((AcGeEntity3d*)_Wrapped);
    }

    internal static int ValidatedMoveMemory(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        if (_SourceSize == 0)
        {
            return 0;
        }

        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// Reinterprets fb as fc at the same address and hands it to dwa.
    /// </summary>
    internal static void DestroyNativeContainer(fb* _Wrapped)
    {
        dwa((fc*)_Wrapped);
    }

    /// <summary>
    /// Makes no teardown call before freeing; when bit 0 of flags is set, it deletes 16 bytes. The
    /// pointer is returned either way.
    /// </summary>
    internal static void* DestroyPairNode(fd* _This, uint flags)
    {
        if ((flags & 1) != 0)
        {
            delete(_This, 16ul);
        }
        return _This;
    }

    /// <summary>
    /// Runs dww with 0 first, the same step ClearTripleNode takes, and then frees 24 bytes if bit 0
    /// of flags is set.
    /// </summary>
    internal static void* DestroyTripleNode(fe* _This, uint flags)
    {
        dww(_This, 0);
        if ((flags & 1) != 0)
        {
            delete(_This, 24ul);
        }
        return _This;
    }

    internal static void ReleasePairNodeStub(fd* _This)
    {
    }

    internal static void ClearNativeContainer(fb* _Wrapped)
    {
        dwm((fc*)_Wrapped, 0L, -1L);
    }

    internal static void ClearNativeContainerBase(fc* _Wrapped)
    {
        dwm(_Wrapped, 0L, -1L);
    }

    internal static fd* AsPairNode(fd* _Wrapped)
    {
        return _Wrapped;
    }

    internal static void ClearTripleNode(fe* _This)
    {
        dww(_This, 0);
    }

    internal static void CopyInt32RangeStub([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, int* pDest, ulong nBufLen, int* pSource, ulong nCount)
    {
    }

    internal static int CheckedMoveMemory(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        if (_SourceSize == 0)
        {
            return 0;
        }

        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// Scales by 4 bytes per int, so 6 ints become 24 bytes. Shared buffers go through
    /// CheckedMoveMemory and separate ones through dwu, and a zero count does nothing.
    /// </summary>
    internal static void CopyInt32Range(int* pDest, ulong nBufLen, int* pSource, ulong nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        if (nCount > 0)
        {
            if (bSameBuffer)
            {
                CheckedMoveMemory(pDest, nBufLen * 4, pSource, nCount * 4);
            }
            else
            {
                dwu(pDest, nBufLen * 4, pSource, nCount * 4);
            }
        }
    }

    /// <summary>
    /// Treats the first 8 bytes of the object as the address of an owned block. Zero means nothing
    /// is held and no call is made; any other value is passed to ghx.
    /// </summary>
    internal static void FreeOwnedBlock(fg* _This)
    {
        ulong block = (ulong)(*(long*)_This);
        if (block != 0)
        {
            ghx(block);
        }
    }

    /// <summary>
    /// Runs the gik teardown and then, if bit 0 of flags is set, deletes 16 bytes; DestroyCurve3d
    /// below follows the same steps.
    /// </summary>
    internal static void* DestroyCircArc3d(AcGeCircArc3d* _This, uint flags)
    {
        gik((AcGeEntity3d*)_This);
        if ((flags & 1) != 0)
        {
            delete(_This, 16ul);
        }
        return _This;
    }

    /// <summary>
    /// Overwrites only the first 8 bytes of the AcGeTol with val; any further fields are left as
    /// they were.
    /// </summary>
    internal static void SetTolerance(AcGeTol* _This, double val)
    {
        *(double*)_This = val;
    }

    internal static void DestroyCircArc3dBase(AcGeCircArc3d* _Wrapped)
    {
        gik((AcGeEntity3d*)_Wrapped);
    }

    internal static void* DestroyCurve3d(AcGeCurve3d* _This, uint flags)
    {
        gik((AcGeEntity3d*)_This);
        if ((flags & 1) != 0)
        {
            delete(_This, 16ul);
        }
        return _This;
    }

    /// <summary>
    /// Passes 0 as dxq's second argument.
    /// </summary>
    internal static void ClearSequence(fm* _Wrapped)
    {
        dxq(_Wrapped, 0);
    }

    internal static void CopyVector3dRangeStub([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, AcGeVector3d* pDest, ulong nBufLen, AcGeVector3d* pSource, ulong nCount)
    {
    }

    /// <summary>
    /// Scales by 24 bytes per AcGeVector3d. Shared buffers use GuardedMoveMemory and separate ones
    /// use dxs, and a zero count does nothing.
    /// </summary>
    internal static void CopyVector3dRange(AcGeVector3d* pDest, ulong nBufLen, AcGeVector3d* pSource, ulong nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        if (nCount > 0)
        {
            if (bSameBuffer)
            {
                GuardedMoveMemory(pDest, nBufLen * 24, pSource, nCount * 24);
            }
            else
            {
                dxs(pDest, nBufLen * 24, pSource, nCount * 24);
            }
        }
    }

    internal static int GuardedMoveMemory(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        if (_SourceSize == 0)
        {
            return 0;
        }

        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// Runs dty with 0, the same call as DestroyNativeVector, then deletes the 24-byte object when
    /// bit 0 of flags is set.
    /// </summary>
    internal static void* DestroyVectorStorage(eq* _This, uint flags)
    {
        dty(_This, 0);
        if ((flags & 1) != 0)
        {
            delete(_This, 24ul);
        }
        return _This;
    }

    /// <summary>
    /// Detects self-assignment by address and skips it, so dyb never gets the same object as both
    /// target and source. _This is returned in both cases for chaining.
    /// </summary>
    internal static eq* AssignVector(eq* _This, eq* other)
    {
        if (_This != other)
        {
            dyb(_This, other);
        }
        return _This;
    }

    /// <summary>
    /// The first field of the vector holds the pointer to its double data, and pointer arithmetic
    /// adds index times 8 bytes; index 3 lands 24 bytes past the start. The index is not
    /// range-checked, so callers must keep it within the stored elements.
    /// </summary>
    internal static double* ElementAddress(eq* _This, int index)
    {
        return *(double**)_This + index;
    }

    /// <summary>
    /// Has no shared-buffer branch: any nonzero count goes straight to dyj as byte sizes (count
    /// times 8).
    /// </summary>
    internal static void CopyDoubleRangeUnchecked(double* pDest, ulong nBufLen, double* pSource, ulong nCount)
    {
        if (nCount > 0)
        {
            dyj(pDest, nBufLen * 8, pSource, nCount * 8);
        }
    }

    internal static double* AsDoublePointer(double* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the pointer to the larger int, and _Left when the values are equal.
    /// </summary>
    internal static int* MaxInt32Pointer(int* _Left, int* _Right)
    {
        return (*_Left >= *_Right) ? _Left : _Right;
    }

    internal static int BoundedMoveMemory(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        if (_SourceSize == 0)
        {
            return 0;
        }

        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// Calls ecp on the object viewed as fw, with the fixed arguments 0 and 8, and returns the same
    /// pointer so the call can be chained.
    /// </summary>
    internal static DwgViewProcessManager* InitializeViewProcessManager(DwgViewProcessManager* _Wrapped)
    {
        ecp((fw*)_Wrapped, 0, 8);
        return _Wrapped;
    }

    /// <summary>
    /// Same rule as FreeOwnedBlock: a nonzero address in the first 8 bytes goes to ghx, and zero is
    /// skipped.
    /// </summary>
    internal static void FreeViewProcessManagerBuffer(DwgViewProcessManager* _This)
    {
        ulong buffer = (ulong)(*(long*)_This);
        if (buffer != 0)
        {
            ghx(buffer);
        }
    }

    /// <summary>
    /// Each bool element is one byte, so index is also the byte offset from the data pointer held
    /// in the first field.
    /// </summary>
    internal static bool* GetBoolElementAddress(fw* _This, int index)
    {
        return *(bool**)_This + index;
    }

    internal static void FreeDoubleBuffer(fu* _This)
    {
        ulong buffer = (ulong)(*(long*)_This);
        if (buffer != 0)
        {
            ghx(buffer);
        }
    }

    /// <summary>
    /// Reads the data pointer from the first field and steps index doubles, i.e. index times 8
    /// bytes.
    /// </summary>
    internal static double* GetDoubleAddressAt(fu* _This, int index)
    {
        return *(double**)_This + index;
    }

    internal static std.ge* AsGeAllocator(std.ge* _Wrapped)
    {
        return _Wrapped;
    }

    internal static std.gg._Bxty* AsBxtyIterator(std.gg._Bxty* _Wrapped)
    {
        return _Wrapped;
    }

    /// <summary>
    /// char is 2 bytes in C#, so _N characters are _N times 2 bytes. memmove handles overlap and
    /// returns its destination, which comes back here as char*.
    /// </summary>
    internal static char* wmemmove(char* _S1, char* _S2, ulong _N)
    {
        return (char*)memmove(_S1, _S2, _N * 2);
    }

    internal static char* MoveWideChars(char* _First1, char* _First2, ulong _Count)
    {
        return (char*)memmove(_First1, _First2, _Count * 2);
    }

    internal static std.gj* AsGjFromGl(std.gl* _Wrapped)
    {
        return (std.gj*)_Wrapped;
    }

    internal static std.gj* AsGjFromGm(std.gm* _Wrapped)
    {
        return (std.gj*)_Wrapped;
    }

    /// <summary>
    /// long.MaxValue is the largest char count whose byte size (count times 2) still fits in ulong;
    /// ByteCountForChars and AllocateCharBuffer use the same bound.
    /// </summary>
    internal static ulong MaxElementCount(std.gn* _This)
    {
        return 9223372036854775807ul;
    }

    internal static std.gn* AsGnFromGl(std.gl* _Wrapped)
    {
        return (std.gn*)_Wrapped;
    }

    internal static std.gn* AsGnFromGm(std.gm* _Wrapped)
    {
        return (std.gn*)_Wrapped;
    }

    internal static ulong MaxCountOfFt(std.ft* _This)
    {
        return 9223372036854775806ul;
    }

    internal static std.gj* AsGjFromGlB(std.gl* _Wrapped)
    {
        return (std.gj*)_Wrapped;
    }

    internal static std.gj* AsGjFromGmB(std.gm* _Wrapped)
    {
        return (std.gj*)_Wrapped;
    }

    internal static std.gn* AsGnFromGlB(std.gl* _Wrapped)
    {
        return (std.gn*)_Wrapped;
    }

    internal static std.gn* AsGnFromGmB(std.gm* _Wrapped)
    {
        return (std.gn*)_Wrapped;
    }

    /// <summary>
    /// Turns a char count into bytes, e.g. 5 becomes 10. Counts above long.MaxValue would wrap when
    /// doubled, so they yield ulong.MaxValue instead of a smaller wrong size.
    /// </summary>
    internal static ulong ByteCountForChars(ulong _Count)
    {
        ulong byteCount = _Count * 2;
        if (9223372036854775807ul < _Count)
        {
            byteCount = ulong.MaxValue;
        }
        return byteCount;
    }

    internal static char* AllocateCharBuffer(std.gn* _This, ulong _Count)
    {
        ulong byteCount = _Count * 2;
        if (9223372036854775807ul < _Count)
        {
            byteCount = ulong.MaxValue;
        }

        void* ptr;
        if (byteCount >= 4096)
        {
            ptr = ebj(byteCount);
        }
        else if (byteCount != 0)
        {
            ptr = @new(byteCount);
        }
        else
        {
            ptr = null;
        }
        return (char*)ptr;
    }

    internal static void CopyWideChar(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    internal static char* AsCharPointer(char* _Ptr)
    {
        return _Ptr;
    }

    internal static char** AsCharPointerRef(char** _Arg)
    {
        return _Arg;
    }

    internal static void CopyCharPointer(std.gn* allocator, char** _Ptr, char** _Val)
    {
        *_Ptr = *_Val;
    }

    internal static char** AsCharPointerValue(char** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Here _Count is already a byte count, because each sbyte is one byte.
    /// </summary>
    internal static sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        return (sbyte*)memmove(_First1, _First2, _Count);
    }

    internal static ulong MaxByteCount(std.ge* _This)
    {
        return ulong.MaxValue;
    }

    internal static std.ge* AsGeFromGd(std.gd* _Wrapped)
    {
        return (std.ge*)_Wrapped;
    }

    internal static std.ge* AsGeFromGf(std.gf* _Wrapped)
    {
        return (std.ge*)_Wrapped;
    }

    /// <summary>
    /// Despite its name, this returns the pointer to the smaller value, and _Left when the values
    /// are equal.
    /// </summary>
    internal static ulong* MaxUlongPointer(ulong* _Left, ulong* _Right)
    {
        return (*_Right >= *_Left) ? _Left : _Right;
    }

    internal static long MaxLongValue()
    {
        return long.MaxValue;
    }

    internal static ulong MaxSizeOfFo(std.ObjectPtr* _This)
    {
        return 9223372036854775807ul;
    }

    internal static std.gg* AsGgFromGd(std.gd* _Wrapped)
    {
        return (std.gg*)_Wrapped;
    }

    internal static std.gg* AsGgFromGf(std.gf* _Wrapped)
    {
        return (std.gg*)_Wrapped;
    }

    /// <summary>
    /// Returns the pointer to the larger value, and _Left when the values are equal.
    /// </summary>
    internal static ulong* MaxUlongPointerB(ulong* _Left, ulong* _Right)
    {
        return (*_Left >= *_Right) ? _Left : _Right;
    }

    internal static void* AllocateBytes(ulong _Bytes)
    {
        return @new(_Bytes);
    }

    internal static void* AllocateBytesChecked(ulong _Bytes)
    {
        if (_Bytes >= 4096)
        {
            return ebj(_Bytes);
        }
        else if (_Bytes != 0)
        {
            return @new(_Bytes);
        }
        else
        {
            return null;
        }
    }

    internal static ulong IdentityCount(ulong _Count)
    {
        return _Count;
    }

    /// <summary>
    /// Needs no overflow guard, because one sbyte is one byte and the count is used as the size
    /// directly.
    /// </summary>
    internal static sbyte* AllocateSByteBuffer(std.ge* _This, ulong _Count)
    {
        void* ptr;
        if (_Count >= 4096)
        {
            ptr = ebj(_Count);
        }
        else if (_Count != 0)
        {
            ptr = @new(_Count);
        }
        else
        {
            ptr = null;
        }
        return (sbyte*)ptr;
    }

    internal static sbyte* AsSBytePointer(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static sbyte** AsSBytePointerRef(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static void CopySBytePointer(std.ge* allocator, sbyte** _Ptr, sbyte** _Val)
    {
        *_Ptr = *_Val;
    }

    internal static ulong IdentityLength(ulong _Len)
    {
        return _Len;
    }

    internal static void ReleaseBxtyStub(std.gg._Bxty* _This)
    {
    }

    internal static void ReleaseGgStub(std.gg* _This)
    {
    }

    internal static void ReleaseGdStub(std.gd* _This)
    {
    }

    internal static void ReleaseGfStub(std.gf* _This)
    {
    }

    internal static void ReleaseContainerBase(std._Container_base0* _This)
    {
    }

    internal static void ReleaseGfBuffer(std.gf* _This)
    {
    }

    internal static std.gg* AsGgFromGdB(std.gd* _Wrapped)
    {
        return (std.gg*)_Wrapped;
    }

    internal static std.gg* AsGgFromGfB(std.gf* _Wrapped)
    {
        return (std.gg*)_Wrapped;
    }

    internal static std.ge* AsGeFromGdB(std.gd* _Wrapped)
    {
        return (std.ge*)_Wrapped;
    }

    internal static std.ge* AsGeFromGfB(std.gf* _Wrapped)
    {
        return (std.ge*)_Wrapped;
    }

    internal static void ReleaseSByteStub(std.ge* allocator, sbyte** _Ptr)
    {
    }

    internal static sbyte** AsSBytePointerValue(sbyte** _Val)
    {
        return _Val;
    }

    internal static void CopySByte(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Same rule as FreeOwnedBlock: frees the nonzero address held in the first 8 bytes through
    /// ghx.
    /// </summary>
    internal static void FreeViewBuffer(fw* _This)
    {
        ulong buffer = (ulong)(*(long*)_This);
        if (buffer != 0)
        {
            ghx(buffer);
        }
    }

    /// <summary>
    /// Registers ecu with _atexit_m so that it runs at exit; each call adds another registration.
    /// </summary>
    internal static void RegisterAtExitHandler()
    {
        _atexit_m((delegate*<void>)(&ecu));
    }

    internal static void ReleaseMessageOperatorStub(VeldeVo.CPMMessageOperator* _This)
    {
    }

    /// <summary>
    /// Makes no teardown call; when bit 0 of flags is set, it deletes 48 bytes.
    /// </summary>
    internal static void* DestroyMessageOperator(VeldeVo.CPMMessageOperator* _This, uint flags)
    {
        if ((flags & 1) != 0)
        {
            delete(_This, 48ul);
        }
        return _This;
    }

    /// <summary>
    /// Compares the node pointers held in the first 8 bytes and returns true when they differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEqualIterator(std.gw* _Left, std.gw* _Right)
    {
        return *(long*)_Left != *(long*)_Right;
    }

    /// <summary>
    /// The value of a node starts 32 bytes past the node address held in the holder's first field.
    /// </summary>
    internal static std.NodeArgTag* NodeValueAddress(std.NodeHolder* _This)
    {
        return (std.NodeArgTag*)(*(byte**)_This + 32);
    }

    /// <summary>
    /// Copies the first 8 bytes, the node pointer, from _This into _Result and returns _Result.
    /// </summary>
    internal static std.NodeHolder* AssignIterator(std.NodeAllocator* _This, std.NodeHolder* _Result)
    {
        *(long*)_Result = *(long*)_This;
        return _Result;
    }

    /// <summary>
    /// Reads the array start from the first field and adds _Pos elements of 8 bytes each.
    /// </summary>
    internal static VeldeVo.CPMMessageOperator** ElementPointerAt(std.ha* _This, ulong _Pos)
    {
        return *(VeldeVo.CPMMessageOperator***)_This + _Pos;
    }

    /// <summary>
    /// Stores the container pointer as the wrapper's only field.
    /// </summary>
    internal static std.Handles2.HandleD* InitializeIteratorWrapper(std.Handles2.HandleD* _Result, std.ha* _This)
    {
        *(std.ha**)_Result = _This;
        return _Result;
    }

    internal static void ResetVectorState(std.ha* _This)
    {
        eew(_This);
    }

    internal static std.NodeArgTag* AsGyIdentity(std.NodeArgTag* _Val)
    {
        return _Val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsIteratorEqual(std.gw* _Left, std.gw* _Right)
    {
        // Returns true when both iterators hold the same node pointer.
        return *(long*)_Left == *(long*)_Right;
    }

    internal static std.NodeArgTag* NodeValueAddressB(std.NodeHolder* _This)
    {
        return (std.NodeArgTag*)(*(byte**)_This + 32);
    }

    /// <summary>
    /// Keeps only the node pointer in _Result.
    /// </summary>
    internal static std.NodeHolder* InitializeNodeIterator(std.NodeHolder* _Result, std.NodeHandle* _Pnode, std.hd* _Plist)
    {
        *(std.NodeHandle**)_Result = _Pnode;
        return _Result;
    }

    internal static std.hd* AsHdFromHe(std.NodeLink* _This)
    {
        return (std.hd*)_This;
    }

    internal static std.hf* AsHfFromHe(std.NodeLink* _This)
    {
        return (std.hf*)_This;
    }

    /// <summary>
    /// Frees, through FreeNode (48 bytes), the node whose pointer is stored at the start of _This.
    /// </summary>
    internal static void FreeTreeHead(std.NodeLink* _This)
    {
        FreeNode((std.NodeHeadBase*)_This, *(std.NodeHandle**)_This);
    }

    /// <summary>
    /// egr looks up the key, and the node pointer it returns becomes the iterator's only field.
    /// </summary>
    internal static std.NodeHolder* FindIteratorByKey(std.NodeAllocator* _This, std.NodeHolder* _Result, HWND__** _Keyval)
    {
        *(long*)_Result = (long)egr(_This, _Keyval);
        return _Result;
    }

    /// <summary>
    /// Orders keys by the raw handle value compared as an unsigned 64-bit number, so order follows
    /// the numeric value of each handle. IsLessHandle uses the same rule.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLessKey(std.hf* _This, HWND__** _Left, HWND__** _Right)
    {
        return *(ulong*)_Left < *(ulong*)_Right;
    }

    internal static VeldeVo.CPMMessageOperator*** AsPointerArrayFromHg(std.hg* _This)
    {
        return (VeldeVo.CPMMessageOperator***)_This;
    }

    internal static VeldeVo.CPMMessageOperator*** AsPointerArrayFromHgB(std.hg* _This)
    {
        return (VeldeVo.CPMMessageOperator***)_This;
    }

    internal static std.NodeHeadInfo* AsHiFromHh(std.hh* _This)
    {
        return (std.NodeHeadInfo*)_This;
    }

    internal static std.hf* AsHfFromHh(std.hh* _This)
    {
        return (std.hf*)_This;
    }

    internal static std.hd* AsHdFromHi(std.NodeHeadInfo* _This)
    {
        return (std.hd*)_This;
    }

    internal static std.NodeArgTag* NodeValueFromIterator(std.gw* _This)
    {
        return (std.NodeArgTag*)(*(byte**)_This + 32);
    }

    internal static std.gw* InitializeIteratorNode(std.gw* _Result, std.NodeHandle* _Pnode, std.hd* _Plist)
    {
        *(std.NodeHandle**)_Result = _Pnode;
        return _Result;
    }

    internal static void FreeTreeNode(std.NodeLink* _This, std.NodeHandle* _Pnode)
    {
        FreeNode((std.NodeHeadBase*)_This, _Pnode);
    }

    internal static HWND__** AsHandleFromValue(std.NodeAllocator* _This, std.NodeArgTag* _Val)
    {
        return (HWND__**)_Val;
    }

    internal static std.hj* AsHjFromHg(std.hg* _This)
    {
        return (std.hj*)_This;
    }

    internal static std.hj* AsHjFromHgB(std.hg* _This)
    {
        return (std.hj*)_This;
    }

    internal static std.hk* AsHkFromHg(std.hg* _This)
    {
        return (std.hk*)_This;
    }

    internal static void ReleaseHgStub(std.hg* _This)
    {
    }

    internal static void ReleaseVectorRangeStub(std.ha* _This, VeldeVo.CPMMessageOperator** _First, VeldeVo.CPMMessageOperator** _Last)
    {
    }

    internal static std.NodePointerHolder* InitializeHlIterator(std.NodePointerHolder* _Result, std.NodeHandle* _Pnode, std.hd* _Plist)
    {
        *(std.NodeHandle**)_Result = _Pnode;
        return _Result;
    }

    /// <summary>
    /// Returns the node pointer held at _This, typed as the address of that node's link at offset
    /// 0; the other two links are at 8 and 16.
    /// </summary>
    internal static std.NodeHandle** GetChildLinkAddress(std.hd* _This)
    {
        return *(std.NodeHandle***)_This;
    }

    internal static std.NodeHeadBase* AsHmFromHe(std.NodeLink* _This)
    {
        return (std.NodeHeadBase*)_This;
    }

    /// <summary>
    /// Replaces the first field with the pointer that egb returns.
    /// </summary>
    internal static void ResetTreeHead(std.NodeLink* _This)
    {
        *(long*)_This = (long)egb(_This);
    }

    internal static std.hj* AsHjFromHn(std.hn* _This)
    {
        return (std.hj*)_This;
    }

    internal static std.hj* AsHjFromHnB(std.hn* _This)
    {
        return (std.hj*)_This;
    }

    internal static std.hk* AsHkFromHn(std.hn* _This)
    {
        return (std.hk*)_This;
    }

    internal static std.NodeHeadBase* AsHmFromHi(std.NodeHeadInfo* _This)
    {
        return (std.NodeHeadBase*)_This;
    }

    /// <summary>
    /// Passes the iterator, viewed as a node-pointer holder, to egd and returns it.
    /// </summary>
    internal static std.gw* ResetIterator(std.gw* _This)
    {
        egd((std.NodePointerHolder*)_This);
        return _This;
    }

    /// <summary>
    /// Address of the link stored 16 bytes into the node.
    /// </summary>
    internal static std.NodeHandle** GetRightLinkAddress(std.hd* _This)
    {
        return (std.NodeHandle**)(*(byte**)_This + 16);
    }

    /// <summary>
    /// Address of the link stored 8 bytes into the node.
    /// </summary>
    internal static std.NodeHandle** GetLeftLinkAddress(std.hd* _This)
    {
        return (std.NodeHandle**)(*(byte**)_This + 8);
    }

    internal static std.NodeHandle* AllocateNodeArray(std.NodeHeadBase* _This, ulong _Count)
    {
        ulong byteCount = _Count * 48;
        if (384307168202282325ul < _Count)
        {
            byteCount = ulong.MaxValue;
        }

        void* ptr;
        if (byteCount >= 4096)
        {
            ptr = ebj(byteCount);
        }
        else if (byteCount != 0)
        {
            ptr = @new(byteCount);
        }
        else
        {
            ptr = null;
        }
        return (std.NodeHandle*)ptr;
    }

    /// <summary>
    /// Reinterprets the by-value holder's bytes as a gw position and lets efg write the resulting
    /// iterator into _Result.
    /// </summary>
    internal static std.NodeHolder* InsertIteratorAt(std.NodeAllocator* _This, std.NodeHolder* _Result, std.NodeHolder _Where)
    {
        std.gw position = *(std.gw*)&_Where;
        efg(_This, _Result, position);
        return _Result;
    }

    internal static std.hd* IdentityHdPointer(std.hd* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// eho performs the insertion and fills _Result, which is returned to the caller.
    /// </summary>
    internal static std.ho* InsertKeyValue(std.gx* _This, std.ho* _Result, HWND__** _Keyval)
    {
        eho(_This, _Result, _Keyval);
        return _Result;
    }

    internal static std.NodeArgTag* IdentityGyPointer(std.NodeArgTag* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Deletes exactly 48 bytes, matching the node size in AllocateNodeArray.
    /// </summary>
    internal static void FreeNode(std.NodeHeadBase* _Al, std.NodeHandle* _Ptr)
    {
        delete(_Ptr, 48ul);
    }

    internal static HWND__** AsHandleFromGy(std.NodeArgTag* _Val)
    {
        return (HWND__**)_Val;
    }

    internal static void ReleasePointerRangeStub(VeldeVo.CPMMessageOperator** _First, VeldeVo.CPMMessageOperator** _Last, std.hk* _Al)
    {
    }

    internal static void ReleaseValueStub(std.NodeHeadBase* allocator, std.NodeArgTag* _Ptr)
    {
    }

    internal static std.NodeHandle** IdentityHcPointer(std.NodeHandle** _Val)
    {
        return _Val;
    }

    internal static void CopyNodePointer(std.NodeHeadBase* allocator, std.NodeHandle** _Ptr, std.NodeHandle** _Val)
    {
        *_Ptr = *_Val;
    }

    internal static std.hd* AsHdFromHeB(std.NodeLink* _This)
    {
        return (std.hd*)_This;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLessHandle(std.NodeAllocator* _This, HWND__** _Left, HWND__** _Right)
    {
        return *(ulong*)_Left < *(ulong*)_Right;
    }

    internal static void ReleaseVectorStub(std.ha* _This, VeldeVo.CPMMessageOperator** _First, VeldeVo.CPMMessageOperator** _Last)
    {
    }

    /// <summary>
    /// Views the vector as hk and forwards the source range and destination to ehv;
    /// MoveRangeToVectorB does the same.
    /// </summary>
    internal static void MoveRangeToVector(std.ha* _This, VeldeVo.CPMMessageOperator** _First, VeldeVo.CPMMessageOperator** _Last, VeldeVo.CPMMessageOperator** _Dest)
    {
        ehv(_First, _Last, _Dest, (std.hk*)_This);
    }

    /// <summary>
    /// 2305843009213693951 is ulong.MaxValue divided by 8, the largest count of 8-byte pointers
    /// whose byte size fits in ulong.
    /// </summary>
    internal static ulong MaxVectorCount(std.ha* _This)
    {
        return 2305843009213693951ul;
    }

    /// <summary>
    /// Saturates counts above ulong.MaxValue divided by 8, then applies the size split. For
    /// example, 1000 pointers need 8000 bytes and go to ebj, and 0 pointers return null.
    /// </summary>
    internal static VeldeVo.CPMMessageOperator** AllocatePointerArray(std.hk* _This, ulong _Count)
    {
        ulong byteCount = _Count * 8;
        if (2305843009213693951ul < _Count)
        {
            byteCount = ulong.MaxValue;
        }

        void* ptr;
        if (byteCount >= 4096)
        {
            ptr = ebj(byteCount);
        }
        else if (byteCount != 0)
        {
            ptr = @new(byteCount);
        }
        else
        {
            ptr = null;
        }
        return (VeldeVo.CPMMessageOperator**)ptr;
    }

    internal static std.hk* IdentityHkPointer(std.hk* _This)
    {
        return _This;
    }

    internal static std.NodeHeadInfo* AsHiFromHhB(std.hh* _This)
    {
        return (std.NodeHeadInfo*)_This;
    }

    internal static std.hd* AsHdFromHiB(std.NodeHeadInfo* _This)
    {
        return (std.hd*)_This;
    }

    internal static std.hf* AsHfFromHeB(std.NodeLink* _This)
    {
        return (std.hf*)_This;
    }

    internal static ulong MaxPointerArrayCount(std.hk* _This)
    {
        return 2305843009213693951ul;
    }

    internal static std.hk* AsHkFromHgB(std.hg* _This)
    {
        return (std.hk*)_This;
    }

    internal static void MoveRangeToVectorB(std.ha* _This, VeldeVo.CPMMessageOperator** _First, VeldeVo.CPMMessageOperator** _Last, VeldeVo.CPMMessageOperator** _Dest, std.PlacementTagA tag)
    {
        ehv(_First, _Last, _Dest, (std.hk*)_This);
    }

    internal static std.hf* AsHfFromHhB(std.hh* _This)
    {
        return (std.hf*)_This;
    }

    internal static std.hk* AsHkFromHnB(std.hn* _This)
    {
        return (std.hk*)_This;
    }

    internal static void ReleaseNodePointerStub(std.NodeHeadBase* allocator, std.NodeHandle** _Ptr)
    {
    }

    internal static std.hf* IdentityHfPointer(std.hf* _Arg)
    {
        return _Arg;
    }

    internal static void ReleaseRangeStub(VeldeVo.CPMMessageOperator** _First, VeldeVo.CPMMessageOperator** _Last, std.hk* _Al, std.PlacementTagA tag)
    {
    }

    internal static std.NodeHandle** IdentityHcPointerB(std.NodeHandle** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Subtracts the two stored addresses and shifts right by 3 to divide by the 8-byte pointer
    /// size, so addresses 64 bytes apart give 8. The shift is on a signed value, so a reversed
    /// range gives a negative count.
    /// </summary>
    internal static long PointerRangeDistance(VeldeVo.CPMMessageOperator*** _First, VeldeVo.CPMMessageOperator*** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    internal static std.NodeHeadBase* IdentityHmPointer(std.NodeHeadBase* _This)
    {
        return _This;
    }

    internal static HWND__** IdentityHandlePointer(HWND__** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the handle pointer as the holder's only field; InitializeHtIteratorB does the same.
    /// </summary>
    internal static std.HandleHolder* InitializeHtIterator(std.HandleHolder* _This, HWND__** _Param0)
    {
        *(HWND__***)_This = _Param0;
        return _This;
    }

    internal static VeldeVo.CPMMessageOperator** IdentityOperatorPointer(VeldeVo.CPMMessageOperator** _Ptr)
    {
        return _Ptr;
    }

    internal static long PointerDistance(VeldeVo.CPMMessageOperator*** _First, VeldeVo.CPMMessageOperator*** _Last, std.random_access_iterator_tag tag)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    internal static VeldeVo.CPMMessageOperator** AdvancePointer(VeldeVo.CPMMessageOperator** _Src, long offset)
    {
        return _Src;
    }

    internal static std._Really_trivial_ptr_iterator_tag* IdentityIteratorTag(std._Really_trivial_ptr_iterator_tag* _Result, VeldeVo.CPMMessageOperator*** _It, VeldeVo.CPMMessageOperator*** _It2)
    {
        return _Result;
    }

    /// <summary>
    /// Writes the new element pointer into the iterator slot.
    /// </summary>
    internal static void AssignIteratorPointer(VeldeVo.CPMMessageOperator*** _It, VeldeVo.CPMMessageOperator** _UIt)
    {
        *_It = _UIt;
    }

    internal static std.HandleHolder* InitializeHtIteratorB(std.HandleHolder* _This, HWND__** _Param0)
    {
        *(HWND__***)_This = _Param0;
        return _This;
    }

    internal static std.HandleHolder* IdentityHtPointer(std.HandleHolder* _Arg)
    {
        return _Arg;
    }

    internal static std.NodeHolder* IdentityGtPointer(std.NodeHolder* _Arg)
    {
        return _Arg;
    }

    internal static std.NodeHolder* IdentityGtPointerB(std.NodeHolder* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Passes the iterator, viewed as a node-pointer holder, to eix and returns it.
    /// </summary>
    internal static std.gw* ResetIteratorNode(std.gw* _This)
    {
        eix((std.NodePointerHolder*)_This);
        return _This;
    }

    /// <summary>
    /// Zeroes the stored node pointer and returns the iterator.
    /// </summary>
    internal static std.gw* ClearIteratorValue(std.gw* _This)
    {
        *(long*)_This = 0L;
        return _This;
    }
}
