/*
 * Low-level native-memory helpers for the CAD interop layer. They cover factory methods that
 * allocate and construct message structures, pointer arithmetic for iterator distances and element
 * addressing, and overflow-guarded size calculations. Bounds-checked memmove routines return
 * errno-style codes, and SafeMemmoveOrThrow turns those codes into MFC exceptions. Thin wrappers
 * cover native destructors, handles, BSTRs, critical sections and HRESULT codes. Many methods take
 * a raw pointer to a native object and read or write its first 8 bytes directly, treating that
 * field as a data pointer or handle. Each factory method pairs an @new call with a delete of the
 * same byte count if construction throws.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal unsafe static VeldeVo.CPMMessageStruct* NewAddShapeMessage()
    {
        VeldeVo.CPMMessageAddShape* _p = (VeldeVo.CPMMessageAddShape*)@new(80ul);
        // Stays false until ConstructAddShapeMessage has returned or the null branch is taken. The
        // finally block reads it, so the block is freed only when construction throws.
        bool __func_cleanup_0 = false;
        try
        {
            if (_p != null)
            {
                VeldeVo.CPMMessageAddShape* _tmp = ConstructAddShapeMessage(_p);
                // The flag is set only after construction succeeds. If it were set before the
                // call, a throwing constructor would leak the 80 bytes.
                __func_cleanup_0 = true;
                return (VeldeVo.CPMMessageStruct*)_tmp;
            }
            else
            {
                // Nothing was allocated, so the flag is set to skip the delete in the finally
                // block.
                __func_cleanup_0 = true;
                return null;
            }
        }
        finally
        {
            if (!__func_cleanup_0)
            {
                // Frees with 0x50, the same 80 bytes requested by @new. The two sizes must be
                // changed together.
                delete((void*)_p, 0x50);
            }
        }
    }

    /// <summary>
    /// Same allocate-construct-or-free pattern as NewAddShapeMessage, with a 56-byte block that
    /// matches the 0x38 passed to delete.
    /// </summary>
    internal unsafe static VeldeVo.CPMMessageStruct* NewGetSelectAreaMessage()
    {
        VeldeVo.CPMMessageGetSelectArea* _p = (VeldeVo.CPMMessageGetSelectArea*)@new(56ul);
        bool __func_cleanup_0 = false;
        try
        {
            if (_p != null)
            {
                VeldeVo.CPMMessageGetSelectArea* _tmp = ConstructGetSelectAreaMessage(_p);
                __func_cleanup_0 = true;
                return (VeldeVo.CPMMessageStruct*)_tmp;
            }
            else
            {
                __func_cleanup_0 = true;
                return null;
            }
        }
        finally
        {
            if (!__func_cleanup_0)
            {
                delete((void*)_p, 0x38);
            }
        }
    }

    /// <summary>
    /// Same pattern with a 160-byte block that matches the 0xa0 passed to delete.
    /// </summary>
    internal unsafe static VeldeVo.CPMMessageStruct* NewGetCadEntityInfoMessage()
    {
        VeldeVo.CPMMessageGetCADEntityInfo* _p = (VeldeVo.CPMMessageGetCADEntityInfo*)@new(160ul);
        bool __func_cleanup_0 = false;
        try
        {
            if (_p != null)
            {
                VeldeVo.CPMMessageGetCADEntityInfo* _tmp = ConstructGetCadEntityInfoMessage(_p);
                __func_cleanup_0 = true;
                return (VeldeVo.CPMMessageStruct*)_tmp;
            }
            else
            {
                __func_cleanup_0 = true;
                return null;
            }
        }
        finally
        {
            if (!__func_cleanup_0)
            {
                delete((void*)_p, 0xa0);
            }
        }
    }

    /// <summary>
    /// Same pattern with a 48-byte block that matches the 0x30 passed to delete.
    /// </summary>
    internal unsafe static VeldeVo.CPMMessageStruct* NewZoomToMessage()
    {
        VeldeVo.CPMMessageZoomTo* _p = (VeldeVo.CPMMessageZoomTo*)@new(48ul);
        bool __func_cleanup_0 = false;
        try
        {
            if (_p != null)
            {
                VeldeVo.CPMMessageZoomTo* _tmp = ConstructZoomToMessage(_p);
                __func_cleanup_0 = true;
                return (VeldeVo.CPMMessageStruct*)_tmp;
            }
            else
            {
                __func_cleanup_0 = true;
                return null;
            }
        }
        finally
        {
            if (!__func_cleanup_0)
            {
                delete((void*)_p, 0x30);
            }
        }
    }

    /// <summary>
    /// Same pattern with a 24-byte block that matches the 0x18 passed to delete.
    /// </summary>
    internal unsafe static VeldeVo.CPMMessageStruct* NewSetBackgroundMessage()
    {
        VeldeVo.CPMMessageSetBackground* _p = (VeldeVo.CPMMessageSetBackground*)@new(24ul);
        bool __func_cleanup_0 = false;
        try
        {
            if (_p != null)
            {
                VeldeVo.CPMMessageSetBackground* _tmp = ConstructSetBackgroundMessage(_p);
                __func_cleanup_0 = true;
                return (VeldeVo.CPMMessageStruct*)_tmp;
            }
            else
            {
                __func_cleanup_0 = true;
                return null;
            }
        }
        finally
        {
            if (!__func_cleanup_0)
            {
                delete((void*)_p, 0x18);
            }
        }
    }

    /// <summary>
    /// Same pattern with an 80-byte block that matches the 0x50 passed to delete.
    /// </summary>
    internal unsafe static VeldeVo.CPMMessageStruct* NewGetSelectPointMessage()
    {
        VeldeVo.CPMMessageGetSelectPoint* _p = (VeldeVo.CPMMessageGetSelectPoint*)@new(80ul);
        bool __func_cleanup_0 = false;
        try
        {
            if (_p != null)
            {
                VeldeVo.CPMMessageGetSelectPoint* _tmp = ConstructGetSelectPointMessage(_p);
                __func_cleanup_0 = true;
                return (VeldeVo.CPMMessageStruct*)_tmp;
            }
            else
            {
                __func_cleanup_0 = true;
                return null;
            }
        }
        finally
        {
            if (!__func_cleanup_0)
            {
                delete((void*)_p, 0x50);
            }
        }
    }

    /// <summary>
    /// Has an empty body, so calling it leaves the Shape pointer range and the allocator untouched.
    /// </summary>
    internal unsafe static void DestroyShapeRange(VeldeVo.CPMMessageAddShape.Shape** A_0, VeldeVo.CPMMessageAddShape.Shape** A_1, std.ShapeAllocator* A_2, std.PlacementTagA A_3)
    {
    }

    /// <summary>
    /// Empty body; the AcGeVector3d range and allocator are not touched.
    /// </summary>
    internal unsafe static void DestroyVector3dRange(AcGeVector3d* A_0, AcGeVector3d* A_1, std.Vector3dAllocator* A_2, std.PlacementTagA A_3)
    {
    }

    /// <summary>
    /// Empty body; the AcGePoint3d range and allocator are not touched.
    /// </summary>
    internal unsafe static void DestroyPoint3dRange(AcGePoint3d* A_0, AcGePoint3d* A_1, std.Point3dAllocator* A_2, std.PlacementTagA A_3)
    {
    }

    /// <summary>
    /// Empty body; the long range and allocator are not touched.
    /// </summary>
    internal unsafe static void DestroyLongRange(long* A_0, long* A_1, std.LongAllocator* A_2, std.PlacementTagA A_3)
    {
    }

    /// <summary>
    /// Each argument points at a pointer variable. The stored addresses are read as 64-bit
    /// integers, and their byte gap is shifted right by 3 to count 8-byte longs. Example: first
    /// 0x1000, last 0x1020 gives 32 &gt;&gt; 3 = 4.
    /// </summary>
    internal unsafe static long PointerRangeDistance(long** _First, long** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    /// <summary>
    /// Counts 8-byte Shape pointers the same way. A gap of 24 bytes gives 3.
    /// </summary>
    internal unsafe static long ShapePointerRangeDistance(VeldeVo.CPMMessageAddShape.Shape*** _First, VeldeVo.CPMMessageAddShape.Shape*** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    /// <summary>
    /// Returns the byte size of _Count 24-byte elements, or ulong.MaxValue when _Count exceeds
    /// 0xaaaaaaaaaaaaaaa. That is the largest count whose product (0xfffffffffffffff0) still fits
    /// in 64 bits. The multiply runs first and may wrap, but its result is discarded in that case.
    /// Example: 2 gives 48.
    /// </summary>
    internal static ulong MaxSizeForShapeArray(ulong _Count)
    {
        ulong _Size = _Count * 0x18;
        return ((0xaaaaaaaaaaaaaaa < _Count) ? ulong.MaxValue : _Size);
    }

    /// <summary>
    /// The byte gap is shifted right by 5 to count 32-byte ObjectPtr elements. A gap of 96 gives 3.
    /// </summary>
    internal unsafe static long ElementRangeDistance32(std.ObjectPtr** _First, std.ObjectPtr** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 5;
    }

    /// <summary>
    /// Byte size for 32-byte elements. Counts above 0x7ffffffffffffff saturate to ulong.MaxValue,
    /// because that count times 32 is 0xffffffffffffffe0, the last product that fits. Example: 3
    /// gives 96.
    /// </summary>
    internal static ulong MaxSizeFor32ByteElements(ulong _Count)
    {
        ulong _Size = _Count * 32;
        return ((0x7ffffffffffffff < _Count) ? ulong.MaxValue : _Size);
    }

    /// <summary>
    /// 24 is not a power of two, so the gap is divided rather than shifted. A gap of 72 bytes gives
    /// 3 vectors.
    /// </summary>
    internal unsafe static long Vector3dRangeDistance(AcGeVector3d** _First, AcGeVector3d** _Last)
    {
        return (*(long*)_Last - *(long*)_First) / 24;
    }

    /// <summary>
    /// Same 24-byte division for points. A gap of 48 gives 2.
    /// </summary>
    internal unsafe static long Point3dRangeDistance(AcGePoint3d** _First, AcGePoint3d** _Last)
    {
        return (*(long*)_Last - *(long*)_First) / 24;
    }

    /// <summary>
    /// Shifting right by 2 counts 4-byte ints. A gap of 20 gives 5.
    /// </summary>
    internal unsafe static long IntRangeDistance(int** _First, int** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 2;
    }

    /// <summary>
    /// Empty body; the object a points to is left unchanged.
    /// </summary>
    internal unsafe static void DestroyScopedRangeA(std.ScopedRangeA* a)
    {
    }

    /// <summary>
    /// Empty body; the object a points to is left unchanged.
    /// </summary>
    internal unsafe static void DestroyScopedRangeB(std.ScopedRangeB* a)
    {
    }

    /// <summary>
    /// For a raw pointer the unwrapped form is the pointer itself, so it is returned unchanged.
    /// </summary>
    internal unsafe static long* UnfancyLongPointer(long* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Same arithmetic as PointerRangeDistance. The tag argument only selects this overload and is
    /// never read.
    /// </summary>
    internal unsafe static long LongIteratorDistance(long** _First, long** _Last, std.random_access_iterator_tag __formal)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    /// <summary>
    /// The offset is ignored and _Src is returned as is.
    /// </summary>
    internal unsafe static long* SeekLongIterator(long* _Src, long __formal)
    {
        return _Src;
    }

    /// <summary>
    /// Returns the tag storage a unchanged; neither range argument is read.
    /// </summary>
    internal unsafe static std._Really_trivial_ptr_iterator_tag* MakeLongIteratorTag(std._Really_trivial_ptr_iterator_tag* a, long** A_0, long** A_1)
    {
        return a;
    }

    /// <summary>
    /// Writes _UIt into the iterator variable that _It points to.
    /// </summary>
    internal unsafe static void SetLongIterator(long** _It, long* _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Identity: returns the Shape pointer unchanged.
    /// </summary>
    internal unsafe static VeldeVo.CPMMessageAddShape.Shape** UnfancyShapePointer(VeldeVo.CPMMessageAddShape.Shape** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Counts 8-byte Shape pointers; the tag is unused.
    /// </summary>
    internal unsafe static long ShapeIteratorDistance(VeldeVo.CPMMessageAddShape.Shape*** _First, VeldeVo.CPMMessageAddShape.Shape*** _Last, std.random_access_iterator_tag __formal)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    /// <summary>
    /// Ignores the offset and returns _Src.
    /// </summary>
    internal unsafe static VeldeVo.CPMMessageAddShape.Shape** SeekShapeIterator(VeldeVo.CPMMessageAddShape.Shape** _Src, long __formal)
    {
        return _Src;
    }

    /// <summary>
    /// Returns a; the range arguments are not read.
    /// </summary>
    internal unsafe static std._Really_trivial_ptr_iterator_tag* MakeShapeIteratorTag(std._Really_trivial_ptr_iterator_tag* a, VeldeVo.CPMMessageAddShape.Shape*** A_0, VeldeVo.CPMMessageAddShape.Shape*** A_1)
    {
        return a;
    }

    /// <summary>
    /// Writes _UIt into the iterator variable that _It points to.
    /// </summary>
    internal unsafe static void SetShapeIterator(VeldeVo.CPMMessageAddShape.Shape*** _It, VeldeVo.CPMMessageAddShape.Shape** _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Identity for ObjectPtr pointers.
    /// </summary>
    internal unsafe static std.ObjectPtr* UnfancyObjectPtr(std.ObjectPtr* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Shifting right by 5 matches the 32-byte ObjectPtr stride used by ElementRangeDistance32.
    /// </summary>
    internal unsafe static long ObjectIteratorDistance(std.ObjectPtr** _First, std.ObjectPtr** _Last, std.random_access_iterator_tag __formal)
    {
        return (*(long*)_Last - *(long*)_First) >> 5;
    }

    /// <summary>
    /// Ignores the offset and returns _Src.
    /// </summary>
    internal unsafe static std.ObjectPtr* SeekObjectIterator(std.ObjectPtr* _Src, long __formal)
    {
        return _Src;
    }

    /// <summary>
    /// Stores _UIt through _It.
    /// </summary>
    internal unsafe static void SetObjectIterator(std.ObjectPtr** _It, std.ObjectPtr* _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Identity for vector pointers.
    /// </summary>
    internal unsafe static AcGeVector3d* UnfancyVector3dPointer(AcGeVector3d* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Divides by the 24-byte vector size; the tag is unused.
    /// </summary>
    internal unsafe static long Vector3dIteratorDistance(AcGeVector3d** _First, AcGeVector3d** _Last, std.random_access_iterator_tag __formal)
    {
        return (*(long*)_Last - *(long*)_First) / 24;
    }

    /// <summary>
    /// Ignores the offset and returns _Src.
    /// </summary>
    internal unsafe static AcGeVector3d* SeekVector3dIterator(AcGeVector3d* _Src, long __formal)
    {
        return _Src;
    }

    /// <summary>
    /// Stores _UIt through _It.
    /// </summary>
    internal unsafe static void SetVector3dIterator(AcGeVector3d** _It, AcGeVector3d* _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Identity for point pointers.
    /// </summary>
    internal unsafe static AcGePoint3d* UnfancyPoint3dPointer(AcGePoint3d* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Divides by the 24-byte point size; the tag is unused.
    /// </summary>
    internal unsafe static long Point3dIteratorDistance(AcGePoint3d** _First, AcGePoint3d** _Last, std.random_access_iterator_tag __formal)
    {
        return (*(long*)_Last - *(long*)_First) / 24;
    }

    /// <summary>
    /// Ignores the offset and returns _Src.
    /// </summary>
    internal unsafe static AcGePoint3d* SeekPoint3dIterator(AcGePoint3d* _Src, long __formal)
    {
        return _Src;
    }

    /// <summary>
    /// Stores _UIt through _It.
    /// </summary>
    internal unsafe static void SetPoint3dIterator(AcGePoint3d** _It, AcGePoint3d* _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Identity for int pointers.
    /// </summary>
    internal unsafe static int* UnfancyIntPointer(int* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Shifts right by 2 to count 4-byte ints; the tag is unused.
    /// </summary>
    internal unsafe static long IntIteratorDistance(int** _First, int** _Last, std.random_access_iterator_tag __formal)
    {
        return (*(long*)_Last - *(long*)_First) >> 2;
    }

    /// <summary>
    /// Ignores the offset and returns _Src.
    /// </summary>
    internal unsafe static int* SeekIntIterator(int* _Src, long __formal)
    {
        return _Src;
    }

    /// <summary>
    /// Returns a; the range arguments are not read.
    /// </summary>
    internal unsafe static std._Really_trivial_ptr_iterator_tag* MakeIntIteratorTag(std._Really_trivial_ptr_iterator_tag* a, int** A_0, int** A_1)
    {
        return a;
    }

    /// <summary>
    /// Stores _UIt through _It.
    /// </summary>
    internal unsafe static void SetIntIterator(int** _It, int* _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Returns the address it was given.
    /// </summary>
    internal unsafe static AcGeVector3d* AddressOfVector3d(AcGeVector3d* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Returns the address it was given.
    /// </summary>
    internal unsafe static AcGePoint3d* AddressOfPoint3d(AcGePoint3d* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// The allocator argument is not used; destruction goes straight to DestroyObjectPtr.
    /// </summary>
    internal unsafe static void DestroyObject(std.ObjectAllocator* __formal, std.ObjectPtr* _Ptr)
    {
        DestroyObjectPtr(_Ptr);
    }

    /// <summary>
    /// Passes the argument through unchanged.
    /// </summary>
    internal unsafe static AcGeVector3d* ForwardVector3d(AcGeVector3d* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Passes the argument through unchanged.
    /// </summary>
    internal unsafe static AcGePoint3d* ForwardPoint3d(AcGePoint3d* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns a; the tag pointer is not read.
    /// </summary>
    internal unsafe static std._Unused_parameter* MakeUnusedParameter(std._Unused_parameter* a, std.PlacementTagA* A_0)
    {
        return a;
    }

    /// <summary>
    /// Byte size of _Count 4-byte ints, saturating to ulong.MaxValue above 0x3fffffffffffffff,
    /// whose product 0xfffffffffffffffc is the last that fits. Example: 5 gives 20.
    /// </summary>
    internal static ulong MaxSizeForIntArray(ulong _Count)
    {
        ulong _Size = _Count * 4;
        return ((0x3fffffffffffffff < _Count) ? ulong.MaxValue : _Size);
    }

    /// <summary>
    /// Passes the argument through unchanged.
    /// </summary>
    internal unsafe static std.ElementValue* ForwardElementValue(std.ElementValue* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the same pointer; nothing is copied or cleared.
    /// </summary>
    internal unsafe static std.ElementValue* MoveElementValue(std.ElementValue* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Passes the argument through unchanged.
    /// </summary>
    internal unsafe static std.ElementValueHolder* ForwardElementValueHolder(std.ElementValueHolder* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Passes the argument through unchanged.
    /// </summary>
    internal unsafe static std.ObjectPtr* ForwardObjectPtr(std.ObjectPtr* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Empty body; the pointers object is not modified.
    /// </summary>
    internal unsafe static void DestroyIntPointers(std.IntPointers* a)
    {
    }

    /// <summary>
    /// Empty body; the int range is not touched.
    /// </summary>
    internal unsafe static void DestroyIntRange(int* A_0, int* A_1, std.IntAllocator* A_2, std.PlacementTagA A_3)
    {
    }

    /// <summary>
    /// Empty body; the int range and allocator are not touched.
    /// </summary>
    internal unsafe static void DestroyIntRangeWithAllocator(int* _First, int* _Last, std.IntAllocator* _Al)
    {
    }

    /// <summary>
    /// Empty body; neither the array nor the range is modified.
    /// </summary>
    internal unsafe static void DestroyIntArrayRange(std.IntArray* a, int* _First, int* _Last)
    {
    }

    /// <summary>
    /// Reinterprets the same address without an offset. The allocator view starts at the object's
    /// first byte.
    /// </summary>
    internal unsafe static std.IntAllocator* GetIntBaseAllocator(std.IntBase* a)
    {
        return (std.IntAllocator*)a;
    }

    /// <summary>
    /// Same zero-offset reinterpretation as GetIntBaseAllocator.
    /// </summary>
    internal unsafe static std.IntAllocator* GetIntPointersAllocator(std.IntPointers* a)
    {
        return (std.IntAllocator*)a;
    }

    /// <summary>
    /// Reinterprets the base as its value part at offset 0.
    /// </summary>
    internal unsafe static std.IntVectorValue* GetIntBaseValue(std.IntBase* a)
    {
        return (std.IntVectorValue*)a;
    }

    /// <summary>
    /// Reinterprets the pointers object as its value part at offset 0.
    /// </summary>
    internal unsafe static std.IntVectorValue* GetIntPointersValue(std.IntPointers* a)
    {
        return (std.IntVectorValue*)a;
    }

    /// <summary>
    /// The pointer to the first int sits at offset 0, so the object's own address is also the
    /// address of that field.
    /// </summary>
    internal unsafe static int** GetIntPointersFirst(std.IntPointers* a)
    {
        return (int**)a;
    }

    /// <summary>
    /// Same zero-offset view as GetIntPointersFirst.
    /// </summary>
    internal unsafe static int** GetIntPointersFirstReadOnly(std.IntPointers* a)
    {
        return (int**)a;
    }

    /// <summary>
    /// Same zero-offset view as GetIntBaseValue.
    /// </summary>
    internal unsafe static std.IntVectorValue* GetIntBaseValueReadOnly(std.IntBase* a)
    {
        return (std.IntVectorValue*)a;
    }

    /// <summary>
    /// Same zero-offset view as GetIntPointersValue.
    /// </summary>
    internal unsafe static std.IntVectorValue* GetIntPointersValueReadOnly(std.IntPointers* a)
    {
        return (std.IntVectorValue*)a;
    }

    /// <summary>
    /// All work is delegated to TidyIntArray.
    /// </summary>
    internal unsafe static void DestroyIntArray(std.IntArray* a)
    {
        TidyIntArray(a);
    }

    /// <summary>
    /// Empty body; the base object is not modified.
    /// </summary>
    internal unsafe static void DestroyObjectBase(std.ObjectBase* a)
    {
    }

    /// <summary>
    /// Returns the address it was given.
    /// </summary>
    internal unsafe static std.ObjectPtr* AddressOfObjectPtr(std.ObjectPtr* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// The array itself is passed as the allocator. This relies on its allocator view sitting at
    /// offset 0, as in GetObjectRootAllocator.
    /// </summary>
    internal unsafe static void DestroyObjectArrayRange(std.ObjectArray* a, std.ObjectPtr* _First, std.ObjectPtr* _Last)
    {
        DestroyObjectRange(_First, _Last, (std.ObjectAllocator*)a);
    }

    /// <summary>
    /// Zero-offset reinterpretation of the root as its allocator.
    /// </summary>
    internal unsafe static std.ObjectAllocator* GetObjectRootAllocator(std.ObjectRoot* a)
    {
        return (std.ObjectAllocator*)a;
    }

    /// <summary>
    /// Zero-offset reinterpretation of the base as its allocator.
    /// </summary>
    internal unsafe static std.ObjectAllocator* GetObjectBaseAllocator(std.ObjectBase* a)
    {
        return (std.ObjectAllocator*)a;
    }

    /// <summary>
    /// The first-element pointer is the base's first field, so the object's address is returned as
    /// its address.
    /// </summary>
    internal unsafe static std.ObjectPtr** GetObjectBaseFirst(std.ObjectBase* a)
    {
        return (std.ObjectPtr**)a;
    }

    /// <summary>
    /// Zero-offset view of the root as its value part.
    /// </summary>
    internal unsafe static std.ObjectVectorValue* GetObjectRootValue(std.ObjectRoot* a)
    {
        return (std.ObjectVectorValue*)a;
    }

    /// <summary>
    /// Zero-offset view of the base as its value part.
    /// </summary>
    internal unsafe static std.ObjectVectorValue* GetObjectBaseValue(std.ObjectBase* a)
    {
        return (std.ObjectVectorValue*)a;
    }

    /// <summary>
    /// All work is delegated to TidyObjectArray.
    /// </summary>
    internal unsafe static void DestroyObjectArray(std.ObjectArray* a)
    {
        TidyObjectArray(a);
    }

    internal unsafe static std.ObjectVectorValue* GetObjectRootValueReadOnly(std.ObjectRoot* a)
    {
        return (std.ObjectVectorValue*)a;
    }

    internal unsafe static std.ObjectVectorValue* GetObjectBaseValueReadOnly(std.ObjectBase* a)
    {
        return (std.ObjectVectorValue*)a;
    }

    internal unsafe static std.ObjectPtr** GetObjectBaseFirstReadOnly(std.ObjectBase* a)
    {
        return (std.ObjectPtr**)a;
    }

    /// <summary>
    /// Runs the destructor, then frees the 16-byte block only if bit 0 of A_0 is set. With the bit
    /// clear the object is destructed but its memory stays with the caller. It returns a in both
    /// cases.
    /// </summary>
    internal unsafe static void* DeleteFaceRecorder(CFaceRecorder* a, uint A_0)
    {
        DestructFaceRecorder(a);
        if ((A_0 & 1) != 0)
        {
            delete(a, 0x10);
        }
        return a;
    }

    /// <summary>
    /// Forwards to AfxGetStringManager and returns its result unchanged.
    /// </summary>
    internal unsafe static ATL.IAtlStringMgr* GetStringManager()
    {
        return AfxGetStringManager();
    }

    /// <summary>
    /// The first 8 bytes hold the buffer pointer. FreeMemory is called only when that pointer is
    /// nonzero, so an empty buffer causes no call.
    /// </summary>
    internal unsafe static void FreeIntBuffer(IntBuffer* a)
    {
        ulong _N = (ulong)(*(long*)a);
        if (_N != 0)
        {
            FreeMemory(_N);
        }
    }

    /// <summary>
    /// The element address is the stored base plus A_0 * 4. Widening to long before multiplying
    /// keeps large indexes from wrapping at 32 bits. Index 3 gives base + 12. No bounds check is
    /// made, so the index must be valid.
    /// </summary>
    internal unsafe static int* GetIntElementPointer(IntBuffer* a, int A_0)
    {
        return (int*)(A_0 * 4L + *(long*)a);
    }

    /// <summary>
    /// Uses 24 bytes per point; index 2 gives base + 48.
    /// </summary>
    internal unsafe static AcGePoint3d* GetPoint3dElementPointer(Point3dArray* a, int A_0)
    {
        return (AcGePoint3d*)(A_0 * 24L + *(long*)a);
    }

    /// <summary>
    /// Bounded memmove that returns an errno-style code: 0 on success, 22 when either pointer is
    /// null, and 34 when the destination's byte capacity is smaller than _SourceSize. Before
    /// returning 22 or 34 it also sets errno and calls the invalid-parameter handler.
    /// </summary>
    internal unsafe static int SafeMemmove1(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        // A zero-length request succeeds before any pointer check, so null pointers are accepted
        // when nothing is to be copied.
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

        // Both sizes are byte counts. For example, destination 16 with source 24 fails with 34 and
        // copies nothing.
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        // memmove copies correctly even when source and destination overlap.
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    internal unsafe static void* AllocateMemory(ulong nSize)
    {
        return @new(nSize);
    }

    /// <summary>
    /// Same checks, order and return codes as SafeMemmove1.
    /// </summary>
    internal unsafe static int SafeMemmove2(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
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
    /// Uses 8 bytes per double; index 4 gives base + 32.
    /// </summary>
    internal unsafe static double* GetDoubleElementPointer(DoubleArray* a, int A_0)
    {
        return (double*)(A_0 * 8L + *(long*)a);
    }

    /// <summary>
    /// Same checks, order and return codes as SafeMemmove1.
    /// </summary>
    internal unsafe static int SafeMemmove3(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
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
    /// Empties the array by setting its size to zero through SetItemArraySize.
    /// </summary>
    internal unsafe static void ClearItemArray(ItemArray* a)
    {
        SetItemArraySize(a, 0);
    }

    /// <summary>
    /// Stored base plus A_0 * 4, computed in 64 bits; no bounds check.
    /// </summary>
    internal unsafe static int* GetIntElementAt(IntElementArray* a, int A_0)
    {
        return (int*)(A_0 * 4L + *(long*)a);
    }

    /// <summary>
    /// Same address as GetIntElementAt; only the name marks it read-only.
    /// </summary>
    internal unsafe static int* GetIntElementAtReadOnly(IntElementArray* a, int A_0)
    {
        return (int*)(A_0 * 4L + *(long*)a);
    }

    /// <summary>
    /// Copies nCount 16-byte points into a buffer that holds nBufLen points. Both counts are scaled
    /// to bytes before the bounded copy, so nBufLen 4 and nCount 3 give 64 and 48. bSameBuffer
    /// picks SafeMemmove, which tolerates overlap, instead of SafeMemcpy.
    /// </summary>
    internal unsafe static void CopyPoint2dArray(AcGePoint2d* pDest, ulong nBufLen, AcGePoint2d* pSource, ulong nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        // With a zero count no copy routine is called.
        if (nCount > 0)
        {
            if (bSameBuffer)
            {
                SafeMemmove(pDest, nBufLen * 16, pSource, nCount * 16);
            }
            else
            {
                SafeMemcpy(pDest, nBufLen * 16, pSource, nCount * 16);
            }
        }
    }

    /// <summary>
    /// Empty body; neither buffer is read or written.
    /// </summary>
    internal unsafe static void RelocatePoint2dArray([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, AcGePoint2d* pDest, ulong nBufLen, AcGePoint2d* pSource, ulong nCount)
    {
    }

    /// <summary>
    /// Calls SafeMemmove and turns its result into exceptions. 12 raises a memory exception, 0 and
    /// 80 return normally, and 22, 34 or any other code raises an invalid-argument exception.
    /// </summary>
    internal unsafe static void SafeMemmoveOrThrow(void* _S1, ulong _S1max, void* _S2, ulong _N)
    {
        int err = SafeMemmove(_S1, _S1max, _S2, _N);
        switch (err)
        {
            case 12:
                AfxThrowMemoryException();
                break;
            case 22:
            case 34:
            default:
                AfxThrowInvalidArgException();
                break;
            case 0:
            case 80:
                break;
        }
    }

    /// <summary>
    /// Scales both counts by 24 bytes per point. It always uses SafeMemcpy, so the buffers must not
    /// overlap. A zero count skips the call.
    /// </summary>
    internal unsafe static void CopyPoint3dArray(AcGePoint3d* pDest, ulong nBufLen, AcGePoint3d* pSource, ulong nCount)
    {
        if (nCount > 0)
        {
            SafeMemcpy(pDest, nBufLen * 24, pSource, nCount * 24);
        }
    }

    internal unsafe static int* ForwardInt(int* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// This is the variant SafeMemmoveOrThrow calls. Its checks and codes match SafeMemmove1, so a
    /// zero _SourceSize returns 0 even with null pointers.
    /// </summary>
    internal unsafe static int SafeMemmove(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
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
    /// Destroys through the shared AcGeEntity3d destructor, then frees 16 bytes only if bit 0 of
    /// A_0 is set. It returns a either way.
    /// </summary>
    internal unsafe static void* DeleteLine3d(AcGeLine3d* a, uint A_0)
    {
        DestructGeEntity3d((AcGeEntity3d*)a);
        if ((A_0 & 1) != 0)
        {
            delete(a, 0x10);
        }
        return a;
    }

    /// <summary>
    /// Same destruct-then-optionally-free pattern as DeleteLine3d, with the same 16-byte size.
    /// </summary>
    internal unsafe static void* DeleteLinearEnt3d(AcGeLinearEnt3d* a, uint A_0)
    {
        DestructGeEntity3d((AcGeEntity3d*)a);
        if ((A_0 & 1) != 0)
        {
            delete(a, 0x10);
        }
        return a;
    }

    /// <summary>
    /// Same pattern as DeleteLine3d for a ray.
    /// </summary>
    internal unsafe static void* DeleteRay3d(AcGeRay3d* a, uint A_0)
    {
        DestructGeEntity3d((AcGeEntity3d*)a);
        if ((A_0 & 1) != 0)
        {
            delete(a, 0x10);
        }
        return a;
    }

    /// <summary>
    /// Destructs through the AcGeEntity3d base only; no memory is freed.
    /// </summary>
    internal unsafe static void DestructRay3d(AcGeRay3d* a)
    {
        DestructGeEntity3d((AcGeEntity3d*)a);
    }

    /// <summary>
    /// Same pattern as DeleteLine3d for a line segment.
    /// </summary>
    internal unsafe static void* DeleteLineSeg3d(AcGeLineSeg3d* a, uint A_0)
    {
        DestructGeEntity3d((AcGeEntity3d*)a);
        if ((A_0 & 1) != 0)
        {
            delete(a, 0x10);
        }
        return a;
    }

    /// <summary>
    /// Returns the double stored at the start of the AcGeTol object.
    /// </summary>
    internal unsafe static double GetTolerance(AcGeTol* a)
    {
        return *(double*)a;
    }

    /// <summary>
    /// Base destructor only; no memory is freed.
    /// </summary>
    internal unsafe static void DestructLineSeg3d(AcGeLineSeg3d* a)
    {
        DestructGeEntity3d((AcGeEntity3d*)a);
    }

    /// <summary>
    /// Same destruct-then-optionally-free pattern as DeleteLine3d, freeing 16 bytes.
    /// </summary>
    internal unsafe static void* DeletePlane(AcGePlane* a, uint A_0)
    {
        DestructGeEntity3d((AcGeEntity3d*)a);
        if ((A_0 & 1) != 0)
        {
            delete(a, 0x10);
        }
        return a;
    }

    /// <summary>
    /// Destructs through the AcGeEntity3d base only.
    /// </summary>
    internal unsafe static void DestructSurface(AcGeSurface* a)
    {
        DestructGeEntity3d((AcGeEntity3d*)a);
    }

    /// <summary>
    /// Destructs through the AcGeEntity3d base only.
    /// </summary>
    internal unsafe static void DestructPlanarEnt(AcGePlanarEnt* a)
    {
        DestructGeEntity3d((AcGeEntity3d*)a);
    }

    /// <summary>
    /// Destructs through the AcGeEntity3d base only; DeletePlane calls the same destructor.
    /// </summary>
    internal unsafe static void DestructPlane(AcGePlane* a)
    {
        DestructGeEntity3d((AcGeEntity3d*)a);
    }

    /// <summary>
    /// Same checks, order and return codes as SafeMemmove1.
    /// </summary>
    internal unsafe static int SafeMemmove4(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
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
    /// Appends each element of arrFrom to arrTo in order. Items already in arrTo are kept, unlike
    /// CopyPolylinesTo. An empty array appends nothing, and a null arrFrom throws
    /// NullReferenceException when Length is read.
    /// </summary>
    internal unsafe static void CopyDoubleArrayTo(double[] arrFrom, DoubleList* arrTo)
    {
        int _i = 0;
        if (0 < arrFrom.Length)
        {
            do
            {
                AppendDouble(arrTo, arrFrom[_i]);
                _i++;
            }
            while (_i < arrFrom.Length);
        }
    }

    /// <summary>
    /// Returns the holder's address as the int it holds at offset 0.
    /// </summary>
    internal unsafe static int* GetIntValue(IntValueHolder* a)
    {
        return (int*)a;
    }

    /// <summary>
    /// Stored base plus A_0 * 24; index 1 gives base + 24. No bounds check.
    /// </summary>
    internal unsafe static AcGeVector3d* GetVector3dAt(Vector3dArray* a, int A_0)
    {
        return (AcGeVector3d*)(A_0 * 24L + *(long*)a);
    }

    /// <summary>
    /// Passes the argument through unchanged.
    /// </summary>
    internal unsafe static AcGeVector3d* PassVector3d(AcGeVector3d* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Passes the argument through unchanged.
    /// </summary>
    internal unsafe static AcGePoint3d* PassPoint3d(AcGePoint3d* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same checks, order and return codes as SafeMemmove1.
    /// </summary>
    internal unsafe static int SafeMemmove5(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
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
    /// First shrinks the array to zero elements through ResizePoint3dArray. It then frees the
    /// 24-byte array object only if bit 0 of A_0 is set, and returns a either way.
    /// </summary>
    internal unsafe static void* DeletePoint3dArray(Point3dArray* a, uint A_0)
    {
        ResizePoint3dArray(a, 0);
        if ((A_0 & 1) != 0)
        {
            delete(a, 0x18);
        }
        return a;
    }

    /// <summary>
    /// Stored base plus index * 24, computed in 64 bits; index 3 gives base + 72.
    /// </summary>
    internal unsafe static AcGePoint3d* GetPoint3dAt(Point3dArray* a, int index)
    {
        return (AcGePoint3d*)(index * 24L + *(long*)a);
    }

    /// <summary>
    /// Skips the copy when both pointers refer to the same array, so self-assignment leaves it
    /// unchanged. It returns a so calls can be chained.
    /// </summary>
    internal unsafe static Point3dArray* AssignPoint3dArray(Point3dArray* a, Point3dArray* A_0)
    {
        if (a != A_0)
        {
            CopyPoint3dArrayFrom(a, A_0);
        }
        return a;
    }

    /// <summary>
    /// Same checks, order and return codes as SafeMemmove1.
    /// </summary>
    internal unsafe static int SafeMemmove6(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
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
    /// Builds a managed CPolyline wrapper, then InitPolylineFromDb fills that wrapper's m_pImp from
    /// dbPolyline. The wrapper must be constructed first so its m_pImp can be passed in.
    /// </summary>
    internal unsafe static VeldeVo.Common.CADBase.CPolyline CreatePolylineFromDb(PmDbPLine* dbPolyline)
    {
        VeldeVo.Common.CADBase.CPolyline polyline = new VeldeVo.Common.CADBase.CPolyline();
        InitPolylineFromDb(polyline.m_pImp, dbPolyline);
        return polyline;
    }

    /// <summary>
    /// Returns the address of the 8-byte pointer slot at A_0, not the pointer stored there. Index 2
    /// gives base + 16.
    /// </summary>
    internal unsafe static PmDbPLine** GetDbPLinePointerAt(DbPLineArray* a, int A_0)
    {
        return (PmDbPLine**)(A_0 * 8L + *(long*)a);
    }

    /// <summary>
    /// Same slot arithmetic as GetDbPLinePointerAt.
    /// </summary>
    internal unsafe static PmDbPLine** GetDbPLinePointerByIndex(DbPLineArray* a, int index)
    {
        return (PmDbPLine**)(index * 8L + *(long*)a);
    }

    /// <summary>
    /// Reads the buffer pointer from the first 8 bytes and passes it to FreeMemory only when it is
    /// nonzero.
    /// </summary>
    internal unsafe static void FreeBooleanPolyBuffer(BooleanPolyBuffer* a)
    {
        ulong _N = (ulong)(*(long*)a);
        if (_N != 0)
        {
            FreeMemory(_N);
        }
    }

    /// <summary>
    /// Address of the 8-byte pointer slot at A_0 within the buffer.
    /// </summary>
    internal unsafe static BooleanDbPoly** GetBooleanPolyPointerAt(BooleanPolyBuffer* a, int A_0)
    {
        return (BooleanDbPoly**)(A_0 * 8L + *(long*)a);
    }

    /// <summary>
    /// Same slot address as GetDbPLinePointerAt; only the name marks it read-only.
    /// </summary>
    internal unsafe static PmDbPLine** GetDbPLinePointerAtReadOnly(DbPLineArray* a, int A_0)
    {
        return (PmDbPLine**)(A_0 * 8L + *(long*)a);
    }

    /// <summary>
    /// Sets the size to zero and returns the same array so calls can be chained.
    /// </summary>
    internal unsafe static DbPLineArray* ClearDbPLineArray(DbPLineArray* a)
    {
        SetDbPLineArraySize(a, 0);
        return a;
    }

    /// <summary>
    /// Same checks, order and return codes as SafeMemmove1.
    /// </summary>
    internal unsafe static int SafeMemmove7(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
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
    /// Calls RemovePolylines on arrTo with 0 and -1 before adding anything. It then appends each
    /// element's m_pImp in order, so only the native implementation pointers are passed, not the
    /// managed wrappers.
    /// </summary>
    internal unsafe static void CopyPolylinesTo(VeldeVo.Common.CADBase.CPolyline[] arrFrom, PolylineImplArray* arrTo)
    {
        RemovePolylines(arrTo, 0, -1);
        int _i = 0;
        if (0 < arrFrom.Length)
        {
            do
            {
                AddPolyline(arrTo, arrFrom[_i].m_pImp);
                _i++;
            }
            while (_i < arrFrom.Length);
        }
    }

    /// <summary>
    /// Same checks, order and return codes as SafeMemmove1.
    /// </summary>
    internal unsafe static int SafeMemmove8(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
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
    /// Same checks, order and return codes as SafeMemmove1.
    /// </summary>
    internal unsafe static int SafeMemmove9(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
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
    /// Values that are zero or negative when read as a signed int pass through unchanged. Positive
    /// values keep their low 16 bits under the 0x80070000 prefix. Example: 5 becomes 0x80070005,
    /// which is negative as an int.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint num = (((int)x <= 0) ? x : (((uint)((int)x & 0xffff)) | 0x80070000));
        return (int)num;
    }

    /// <summary>
    /// Multiplies in 64 bits so the product cannot wrap. If it exceeds 32 bits, it returns a
    /// negative HRESULT and leaves *piResult unwritten. Example: 0x10000 * 0x10000 = 0x100000000
    /// fails, while 3 * 4 writes 12 and returns 0.
    /// </summary>
    internal unsafe static int MultiplyUintChecked(uint* piResult, uint iLeft, uint iRight)
    {
        ulong _R = (ulong)iLeft * (ulong)iRight;
        if (_R > 0xffffffff)
        {
            return -2147024362;
        }
        *piResult = (uint)_R;
        return 0;
    }

    /// <summary>
    /// Calls RaiseException with no argument array, so only the code and flags reach the handler.
    /// </summary>
    internal unsafe static void RaiseSehException(uint dwExceptionCode, uint dwExceptionFlags)
    {
        RaiseException(dwExceptionCode, dwExceptionFlags, 0, null);
    }

    /// <summary>
    /// One HRESULT value is routed to AfxThrowMemoryException and every other value to
    /// AfxThrowOleException. No success check is made here, so any hr passed in leads to a throw
    /// call.
    /// </summary>
    internal static void ThrowOnHresultFailure(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        else
        {
            AfxThrowOleException(hr);
        }
    }

    /// <summary>
    /// Empty body; the critical section is not deleted here.
    /// </summary>
    internal unsafe static void DisposeCriticalSection(ATL.CComCriticalSection* a)
    {
    }

    /// <summary>
    /// Initializes the critical section with spin count 0 and flags 0. It returns 0 on success, or
    /// on failure converts GetLastError with the same mapping as HRESULT_FROM_WIN32.
    /// </summary>
    internal unsafe static int TryEnterCriticalSectionResult(ATL.CComCriticalSection* a)
    {
        int num = 0;
        if (InitCriticalSectionWithSpin((_RTL_CRITICAL_SECTION*)a, 0, 0) == 0)
        {
            uint num2 = GetLastError();
            uint num3 = (((int)num2 <= 0) ? num2 : (((uint)((int)num2 & 0xffff)) | 0x80070000));
            num = (int)num3;
        }
        return num;
    }

    internal unsafe static int DestroyCriticalSection(ATL.CComCriticalSection* a)
    {
        // DeleteCriticalSection returns nothing, so this wrapper always reports 0.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)a);
        return 0;
    }

    /// <summary>
    /// Returns null for a null BSTR. Otherwise it allocates a new BSTR with the source's byte
    /// length and contents, which the caller then owns.
    /// </summary>
    internal unsafe static char* CopyBstr(ATL.CComBSTR* a)
    {
        ulong _S = (ulong)(*(long*)a);
        if (_S == 0)
        {
            return null;
        }
        if (_S != 0)
        {
            return SysAllocStringByteLen(*(long*)a, SysStringByteLen(_S));
        }
        return SysAllocStringByteLen(null, 0);
    }

    /// <summary>
    /// True only when the stored BSTR pointer is null. An allocated zero-length string counts as
    /// not empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsBstrEmpty(ATL.CComBSTR* a)
    {
        return *(long*)a == 0;
    }

    /// <summary>
    /// Copies pSrc into this variant with VariantCopy and returns its HRESULT unchanged.
    /// </summary>
    internal unsafe static int CopyVariant(ATL.CComVariant* a, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)a, pSrc);
    }

    /// <summary>
    /// Stores the manager pointer in the first 8 bytes of the nil string data.
    /// </summary>
    internal unsafe static void SetNilStringManager(ATL.CNilStringData* a, ATL.IAtlStringMgr* pMgr)
    {
        *(long*)a = (long)pMgr;
    }

    /// <summary>
    /// Copies the 64-bit span value and returns a for chaining.
    /// </summary>
    internal unsafe static ATL.CFileTimeSpan* AssignFileTimeSpan(ATL.CFileTimeSpan* a, ATL.CFileTimeSpan* span)
    {
        *(long*)a = *(long*)span;
        return a;
    }

    /// <summary>
    /// Always returns 0.
    /// </summary>
    internal static int _AfxInitManaged()
    {
        return 0;
    }

    internal unsafe static CDumpContext* AssignDumpContext(CDumpContext* a, CDumpContext* dcSrc)
    {
        return a;
    }

    /// <summary>
    /// Reads the source handle, clears the source, then stores the handle in a. Because the read
    /// comes before the clear, passing the same object as a and h keeps the handle in place.
    /// </summary>
    internal unsafe static ATL.CHandle* MoveHandleFrom(ATL.CHandle* a, ATL.CHandle* h)
    {
        void* _h1 = (void*)(*(long*)h);
        *(long*)h = 0;
        *(long*)a = (long)_h1;
        return a;
    }

    /// <summary>
    /// Overwrites the stored value with h.
    /// </summary>
    internal unsafe static void AttachHandle(ATL.CHandle* a, void* h)
    {
        *(long*)a = (long)h;
    }

    /// <summary>
    /// Returns the stored handle and zeroes the field, so a no longer holds it.
    /// </summary>
    internal unsafe static void* DetachHandle(ATL.CHandle* a)
    {
        long _ptr = *(long*)a;
        *(long*)a = 0;
        return (void*)_ptr;
    }

    /// <summary>
    /// Does no work; returns a.
    /// </summary>
    internal unsafe static ATL.CAtlReleaseManagedClassFactories* ConstructReleaseManagedClassFactories(ATL.CAtlReleaseManagedClassFactories* a)
    {
        return a;
    }

    /// <summary>
    /// Registers ReleaseAtExit with _atexit_m so it runs during shutdown.
    /// </summary>
    internal unsafe static void RegisterAtExit()
    {
        _atexit_m(&ReleaseAtExit);
    }

    /// <summary>
    /// Zero-offset reinterpretation of the manager as its interface.
    /// </summary>
    internal unsafe static ATL.IAtlStringMgr* GetAtlStringManager(ATL.CAtlStringMgr* a)
    {
        return (ATL.IAtlStringMgr*)a;
    }

    internal static void EmptyInitializer()
    {
    }

    /// <summary>
    /// Empty body; the manager is not modified.
    /// </summary>
    internal unsafe static void DestroyAtlStringManager(ATL.CAtlStringMgr* a)
    {
    }

    /// <summary>
    /// InitializeStringManager runs as a side effect of constructing this object, so creating one
    /// triggers that initialization.
    /// </summary>
    internal unsafe static ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* ConstructStringMgrStaticInitializer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* a)
    {
        InitializeStringManager();
        return a;
    }

    /// <summary>
    /// Makes the same InitializeStringManager call without needing an initializer object.
    /// </summary>
    internal unsafe static void InitializeStringManagerStatic()
    {
        InitializeStringManager();
    }

    /// <summary>
    /// Delegates to ReleaseDispatch.
    /// </summary>
    internal unsafe static void ReleaseDispatchDriver(COleDispatchDriver* a)
    {
        ReleaseDispatch(a);
    }

    /// <summary>
    /// Delegates destruction to __ExceptionPtrDestroy.
    /// </summary>
    internal unsafe static void DestroyExceptionPtr(std.exception_ptr* a)
    {
        __ExceptionPtrDestroy(a);
    }

    /// <summary>
    /// Copies through __ExceptionPtrCopy and returns a for chaining.
    /// </summary>
    internal unsafe static std.exception_ptr* AssignExceptionPtr(std.exception_ptr* a, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(a, _Rhs);
        return a;
    }

    /// <summary>
    /// Zeroes the first field of a and never reads A_0, so the copy starts with no link to the
    /// source's state.
    /// </summary>
    internal unsafe static std._Container_base12* CopyContainerBase(std._Container_base12* a, std._Container_base12* A_0)
    {
        *(long*)a = 0;
        return a;
    }
}
