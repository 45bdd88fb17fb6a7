/*
 * Gives pointer-level helpers for containers of longs, shape pointers, 3D vectors, 3D points, ints
 * and 32-byte object entries, plus wrappers over the Win32 message loop and the fixed type tags of
 * the CPM message structs. The container helpers read the first eight bytes of a container as its
 * data pointer, so element access is that pointer plus a scaled index, and making an iterator just
 * stores the container address. Allocation multiplies a count by the element size, saturates on
 * overflow, then sends 4096 bytes or more to ebj, smaller nonzero sizes to @new, and zero to null.
 * Range moves, node unlinking and registration-message setup hand off to shared helpers after
 * recasting the pointer to the base or allocator type those helpers take. The two Create functions
 * allocate a fixed-size block, build a message in it, and free the block if building throws.
 */
using System.Runtime.CompilerServices;

internal partial class Module1
{
	/// <summary>
	/// Recasts the link to the node-head base type so that egu can work on it; UnlinkNewNode below
	/// takes the same path from an allocator pointer.
	/// </summary>
	internal static unsafe void UnlinkNode(std.NodeLink* self, std.NodeHandle* _Pnode)
	{
		egu((std.NodeHeadBase*)self, _Pnode);
	}

	/// <summary>
	/// Same call as UnlinkNode, but starts from an allocator pointer, so both entry points reach
	/// egu with the same NodeHeadBase view.
	/// </summary>
	internal static unsafe void UnlinkNewNode(std.NodeAllocator* self, std.NodeHandle* _Newnode)
	{
		egu((std.NodeHeadBase*)self, _Newnode);
	}

	/// <summary>
	/// Zeroes the first eight bytes, the stored node pointer, and returns the same holder so the
	/// call can be chained.
	/// </summary>
	internal static unsafe std.NodePointerHolder* ClearNodePointer(std.NodePointerHolder* self)
	{
		*(long*)self = 0L;
		return self;
	}

	/// <summary>
	/// Stores the window-handle pointer in the holder's first eight bytes; the tag argument only
	/// picks this overload and is never read. ReadHandleHolder reads the value back from the same
	/// place.
	/// </summary>
	internal static unsafe std.HandleHolder* SetHandleHolder(std.HandleHolder* self, std._Exact_args_t tag, HWND__** _This_arg)
	{
		*(HWND__***)self = _This_arg;
		return self;
	}

	internal static unsafe std.NodeArgTag* ForwardNodeTag(std.NodeArgTag* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Resets the holder by treating it as a NodePointerHolder and passing it to eix; the holder
	/// itself is returned for chaining.
	/// </summary>
	internal static unsafe std.NodeHolder* ResetNodeHolder(std.NodeHolder* self)
	{
		eix((std.NodePointerHolder*)self);
		return self;
	}

	/// <summary>
	/// The limit is the largest count whose product with 48 still fits in 64 bits, the same
	/// threshold NodeSizeOfCount checks, so asking for more nodes than this would overflow the byte
	/// size.
	/// </summary>
	internal static unsafe ulong MaxNodeCount(std.NodeAllocator* self)
	{
		return 384307168202282325uL;
	}

	/// <summary>
	/// Returns the same limit as MaxNodeCount, so a head pointer and an allocator pointer give the
	/// same answer.
	/// </summary>
	internal static unsafe ulong MaxNodeCountOfHead(std.NodeHeadBase* head)
	{
		return 384307168202282325uL;
	}

	internal static unsafe std.NodeHeadBase* AsNodeHead(std.NodeLink* self)
	{
		return (std.NodeHeadBase*)self;
	}

	internal static unsafe std.NodeHeadBase* AsNodeHeadInfo(std.NodeHeadInfo* self)
	{
		return (std.NodeHeadBase*)self;
	}

	/// <summary>
	/// Same store as SetHandleHolder: the handle pointer goes into the box's first eight bytes, and
	/// the box is returned.
	/// </summary>
	internal static unsafe std.HandleBox* SetHandleBox(std.HandleBox* self, HWND__** _Arg)
	{
		*(HWND__***)self = _Arg;
		return self;
	}

	/// <summary>
	/// The node argument is returned unchanged; neither the allocator nor the tag affects which
	/// node is chosen.
	/// </summary>
	internal static unsafe std.NodeHandle* SelectNodeForAlloc(std.NodeAllocator* self, std.NodeHandle* _Node, std.NodeArgTag* tag)
	{
		return _Node;
	}

	internal static unsafe std.HandleHolder* ForwardHandleHolder(std.HandleHolder* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reads back the pointer that SetHandleHolder wrote into the first eight bytes, so the two
	/// must agree on that layout.
	/// </summary>
	internal static unsafe HWND__** ReadHandleHolder(std.HandleHolder* _Tuple)
	{
		return *(HWND__***)_Tuple;
	}

	/// <summary>
	/// Nothing is copied from other; the left operand is returned, so an assignment expression
	/// gives back the target allocator.
	/// </summary>
	[SpecialName]
	internal static unsafe std.AllocatorBase* AssignAllocator(std.AllocatorBase* self, std.AllocatorBase* other)
	{
		return self;
	}

	internal static unsafe std.AllocatorBase* ForwardAllocatorTag(std.AllocatorBase* self, std._Exact_args_t tag)
	{
		return self;
	}

	internal static unsafe bool* ForwardBool(bool* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.piecewise_construct_t* ForwardPiecewiseTag(std.piecewise_construct_t* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.AllocatorBase* ForwardAllocator(std.AllocatorBase* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.AllocatorBase* CopyAllocator(std.AllocatorBase* self)
	{
		return self;
	}

	internal static unsafe std.AllocatorBase* IdentityAllocator(std.AllocatorBase* self)
	{
		return self;
	}

	/// <summary>
	/// Turns an element count into bytes at eight bytes per element and saturates on overflow: 3
	/// gives 24, while any count above ulong.MaxValue / 8 gives ulong.MaxValue instead of a wrapped
	/// product.
	/// </summary>
	internal static ulong ByteSizeOfCount(ulong _Count)
	{
		ulong result = _Count * 8;
		// Checks the count, not the product, because in an unchecked context the product may
		// already have wrapped; for example 2^61 times 8 is 2^64 and would come out as 0.
		if (_Count > 2305843009213693951uL)
		{
			result = ulong.MaxValue;
		}
		return result;
	}

	internal static unsafe std._Zero_then_variadic_args_t* ForwardZeroArgsTag(std._Zero_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same saturating pattern as ByteSizeOfCount at 48 bytes per node: 10 nodes give 480 bytes,
	/// and any count above MaxNodeCount gives ulong.MaxValue.
	/// </summary>
	internal static ulong NodeSizeOfCount(ulong _Count)
	{
		ulong result = _Count * 48;
		if (_Count > 384307168202282325uL)
		{
			result = ulong.MaxValue;
		}
		return result;
	}

	internal static unsafe sbyte* ForwardByte(sbyte* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Swaps the two bytes through a temporary; if both pointers are the same address, the value
	/// stays unchanged.
	/// </summary>
	internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
	{
		sbyte temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal static unsafe void NoOpIteratorMark(std._Iterator_base0* self, void* container)
	{
	}

	/// <summary>
	/// Passes straight to the wide-character Win32 DispatchMessageW, which hands a retrieved
	/// message to its window procedure and returns what that procedure returned.
	/// </summary>
	internal static unsafe long DispatchMessage(tagMSG* lpMsg)
	{
		return DispatchMessageW(lpMsg);
	}

	/// <summary>
	/// Wraps GetMessageW, which blocks until a message in the filter range arrives; it returns 0
	/// for WM_QUIT and -1 on error, so a loop must not treat every nonzero result as success.
	/// </summary>
	internal static unsafe int GetMessage(tagMSG* lpMsg, HWND__* hWnd, uint wMsgFilterMin, uint wMsgFilterMax)
	{
		return GetMessageW(lpMsg, hWnd, wMsgFilterMin, wMsgFilterMax);
	}

	/// <summary>
	/// Wraps SendMessageW, which returns only after the target window's procedure has handled the
	/// message, and gives back that procedure's result.
	/// </summary>
	internal static unsafe long SendMessage(HWND__* hWnd, uint Msg, ulong wParam, long lParam)
	{
		return SendMessageW(hWnd, Msg, wParam, lParam);
	}

	/// <summary>
	/// The shape-kind functions never read the instance; each returns the fixed tag for its struct
	/// type, so the result depends only on which function is called.
	/// </summary>
	internal static unsafe VeldeVo.CPMMessageAddShape.Shape.Type ShapeTypeOfShape(VeldeVo.CPMMessageAddShape.Shape* self)
	{
		return VeldeVo.CPMMessageAddShape.Shape.Type.Shape;
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape.Type ShapeTypeOfText(VeldeVo.CPMMessageAddShape.Text* self)
	{
		return VeldeVo.CPMMessageAddShape.Shape.Type.TextShape;
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape.Type ShapeTypeOfPolyline(VeldeVo.CPMMessageAddShape.Polyline* self)
	{
		return VeldeVo.CPMMessageAddShape.Shape.Type.PolyLineShape;
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape.Type ShapeTypeOfCylinder(VeldeVo.CPMMessageAddShape.Cylinder* self)
	{
		return VeldeVo.CPMMessageAddShape.Shape.Type.CylinderShape;
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape.Type ShapeTypeOfBrepFace(VeldeVo.CPMMessageAddShape.BrepFace* self)
	{
		return VeldeVo.CPMMessageAddShape.Shape.Type.BrepFaceShape;
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape.Type ShapeTypeOfMesh(VeldeVo.CPMMessageAddShape.Mesh* self)
	{
		return VeldeVo.CPMMessageAddShape.Shape.Type.MeshShape;
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape.Type ShapeTypeOfPLine(VeldeVo.CPMMessageAddShape.PLine* self)
	{
		return VeldeVo.CPMMessageAddShape.Shape.Type.PolyLine2DShape;
	}

	/// <summary>
	/// Like the shape-kind functions, this ignores the instance and always reports
	/// RequestDrawCallback for the base message struct.
	/// </summary>
	internal static unsafe VeldeVo.CPMMessageStruct.Type MessageTypeOfStruct(VeldeVo.CPMMessageStruct* self)
	{
		return VeldeVo.CPMMessageStruct.Type.RequestDrawCallback;
	}

	/// <summary>
	/// Each Init...RegMessage function recasts its registration message to CPMRegMessageStruct and
	/// runs the shared ecs setup on it, so all registration messages go through one path.
	/// </summary>
	internal static unsafe void InitShakeHandRegMessage(VeldeVo.ShakeHandRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	/// <summary>
	/// Each message-type function pairs with the Init...RegMessage above it and returns that
	/// message's fixed tag without reading the instance.
	/// </summary>
	internal static unsafe VeldeVo.CPMMessageStruct.Type ShakeHandMessageType(VeldeVo.CPMMessageShakeHand* self)
	{
		return VeldeVo.CPMMessageStruct.Type.HandShake;
	}

	internal static unsafe void InitCommandLineRegMessage(VeldeVo.CommandLineRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type CommandLineMessageType(VeldeVo.CPMMessageCommandLine* self)
	{
		return VeldeVo.CPMMessageStruct.Type.CommandLine;
	}

	internal static unsafe void InitOpenDwgFileRegMessage(VeldeVo.OpenDwgFileRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type OpenDwgFileMessageType(VeldeVo.CPMMessageOpenDwgFile* self)
	{
		return VeldeVo.CPMMessageStruct.Type.OpenDwgFile;
	}

	internal static unsafe void InitSplitDwgFileRegMessage(VeldeVo.SplitDwgFileRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type SplitDwgFileMessageType(VeldeVo.CPMMessageSplitDwgFile* self)
	{
		return VeldeVo.CPMMessageStruct.Type.SplitDwgFile;
	}

	internal static unsafe void InitHighlightEntityRegMessage(VeldeVo.HighlightEntityRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type HighlightEntityMessageType(VeldeVo.CPMMessageHighlightEntity* self)
	{
		return VeldeVo.CPMMessageStruct.Type.HighlightEntity;
	}

	internal static unsafe void InitAddLayerRegMessage(VeldeVo.AddLayerRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type AddLayerMessageType(VeldeVo.CPMMessageAddLayer* self)
	{
		return VeldeVo.CPMMessageStruct.Type.AddLayer;
	}

	internal static unsafe void InitAddShapeRegMessage(VeldeVo.AddShapeRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type AddShapeMessageType(VeldeVo.CPMMessageAddShape* self)
	{
		return VeldeVo.CPMMessageStruct.Type.AddShape;
	}

	internal static unsafe void InitGetSelectAreaRegMessage(VeldeVo.GetSelectAreaRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type GetSelectAreaMessageType(VeldeVo.CPMMessageGetSelectArea* self)
	{
		return VeldeVo.CPMMessageStruct.Type.GetSelectArea;
	}

	internal static unsafe void InitGetCadEntityInfoRegMessage(VeldeVo.GetCadEntityInfoRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type GetCadEntityInfoMessageType(VeldeVo.CPMMessageGetCADEntityInfo* self)
	{
		return VeldeVo.CPMMessageStruct.Type.GetCADEntityInfo;
	}

	internal static unsafe void InitZoomToRegMessage(VeldeVo.ZoomToRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type ZoomToMessageType(VeldeVo.CPMMessageZoomTo* self)
	{
		return VeldeVo.CPMMessageStruct.Type.ZoomTo;
	}

	internal static unsafe void InitRemoveShapeRegMessage(VeldeVo.RemoveShapeRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type RemoveShapeMessageType(VeldeVo.CPMMessageRemoveShape* self)
	{
		return VeldeVo.CPMMessageStruct.Type.RemoveShape;
	}

	internal static unsafe void InitHighlightShapeRegMessage(VeldeVo.HighlightShapeRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type HighlightShapeMessageType(VeldeVo.CPMMessageHighlightShape* self)
	{
		return VeldeVo.CPMMessageStruct.Type.HighlightShape;
	}

	internal static unsafe void InitSetBackgroundRegMessage(VeldeVo.SetBackgroundRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type SetBackgroundMessageType(VeldeVo.CPMMessageSetBackground* self)
	{
		return VeldeVo.CPMMessageStruct.Type.SetBackground;
	}

	internal static unsafe void InitGetSelectPointRegMessage(VeldeVo.GetSelectPointRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type GetSelectPointMessageType(VeldeVo.CPMMessageGetSelectPoint* self)
	{
		return VeldeVo.CPMMessageStruct.Type.GetSelectPoint;
	}

	internal static unsafe void InitOsnapSettingRegMessage(VeldeVo.OsnapSettingRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type OsnapSettingMessageType(VeldeVo.CPMMessageOsnapSetting* self)
	{
		return VeldeVo.CPMMessageStruct.Type.OsnapSetting;
	}

	internal static unsafe void InitSetLayerProfileRegMessage(VeldeVo.SetLayerProfileRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type SetLayerProfileMessageType(VeldeVo.CPMMessageSetLayerProfile* self)
	{
		return VeldeVo.CPMMessageStruct.Type.SetLayerProfile;
	}

	internal static unsafe void InitSetViewModeRegMessage(VeldeVo.SetViewModeRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type SetViewModeMessageType(VeldeVo.CPMMessageSetViewMode* self)
	{
		return VeldeVo.CPMMessageStruct.Type.SetViewMode;
	}

	internal static unsafe void InitGrabScreenRegMessage(VeldeVo.GrabScreenRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	internal static unsafe VeldeVo.CPMMessageStruct.Type GrabScreenMessageType(VeldeVo.CPMMessageGrabScreen* self)
	{
		return VeldeVo.CPMMessageStruct.Type.GrabScreen;
	}

	/// <summary>
	/// Runs the same ecs setup as the other registration messages, but no message-type function
	/// follows for this one.
	/// </summary>
	internal static unsafe void InitExtraRegMessage(VeldeVo.ExtraRegMessage* self)
	{
		ecs((VeldeVo.CPMRegMessageStruct*)self);
	}

	/// <summary>
	/// Reads the first eight bytes of the array as the data pointer and offsets it by _Pos
	/// elements; pointer arithmetic scales by eight, so _Pos 3 lands 24 bytes in. _Pos must be
	/// below the element count, because nothing here checks it.
	/// </summary>
	internal static unsafe long* LongSlotAt(std.LongArrayBase* self, ulong _Pos)
	{
		return *(long**)self + _Pos;
	}

	internal static unsafe long* LongSlotAtConst(std.LongArrayBase* self, ulong _Pos)
	{
		return *(long**)self + _Pos;
	}

	/// <summary>
	/// Making an iterator just records the array's address in the iterator's first field; the
	/// element position is not set here.
	/// </summary>
	internal static unsafe std.Handles6.HandleH* MakeLongIterator(std.Handles6.HandleH* self, std.LongArrayBase* _This)
	{
		*(std.LongArrayBase**)self = _This;
		return self;
	}

	/// <summary>
	/// Appending is done by eym; this function only forwards the array and the value pointer.
	/// </summary>
	internal static unsafe void PushLongBack(std.LongArrayBase* self, long* _Val)
	{
		eym(self, _Val);
	}

	internal static unsafe void ClearLongArray(std.LongArrayBase* self)
	{
		fai(self);
	}

	/// <summary>
	/// Same layout as LongSlotAt, but the elements are shape pointers, so the result points to a
	/// slot that holds a pointer, not to a shape.
	/// </summary>
	internal static unsafe VeldeVo.CPMMessageAddShape.Shape** ShapeSlotAt(std.ShapePtrArray* self, ulong _Pos)
	{
		return *(VeldeVo.CPMMessageAddShape.Shape***)self + _Pos;
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape** ShapeSlotAtConst(std.ShapePtrArray* self, ulong _Pos)
	{
		return *(VeldeVo.CPMMessageAddShape.Shape***)self + _Pos;
	}

	internal static unsafe void PushShapeBack(std.ShapePtrArray* self, VeldeVo.CPMMessageAddShape.Shape** _Val)
	{
		eyu(self, _Val);
	}

	internal static unsafe void ClearShapeArray(std.ShapePtrArray* self)
	{
		far(self);
	}

	/// <summary>
	/// Elements are 24 bytes each, so the byte offset is worked out by hand: _Pos 2 gives the data
	/// pointer plus 48. The data pointer is read as a long from the first eight bytes.
	/// </summary>
	internal static unsafe AcGeVector3d* Vector3dSlotAt(std.Vector3dArray* self, ulong _Pos)
	{
		return (AcGeVector3d*)(*(long*)self + (long)(_Pos * 24));
	}

	internal static unsafe AcGeVector3d* Vector3dSlotAtConst(std.Vector3dArray* self, ulong _Pos)
	{
		return (AcGeVector3d*)(*(long*)self + (long)(_Pos * 24));
	}

	/// <summary>
	/// Stores the vector array's address in the iterator, the same pattern as the long, point, int
	/// and object iterators.
	/// </summary>
	internal static unsafe std.Handles5.HandleG* MakeVector3dIterator(std.Handles5.HandleG* self, std.Vector3dArray* _This)
	{
		*(std.Vector3dArray**)self = _This;
		return self;
	}

	internal static unsafe void ClearVector3dArray(std.Vector3dArray* self)
	{
		fay(self);
	}

	internal static unsafe AcGePoint3d* Point3dSlotAt(std.Point3dArray* self, ulong _Pos)
	{
		return (AcGePoint3d*)(*(long*)self + (long)(_Pos * 24));
	}

	internal static unsafe AcGePoint3d* Point3dSlotAtConst(std.Point3dArray* self, ulong _Pos)
	{
		return (AcGePoint3d*)(*(long*)self + (long)(_Pos * 24));
	}

	internal static unsafe std.Handles4.HandleF* MakePoint3dIterator(std.Handles4.HandleF* self, std.Point3dArray* _This)
	{
		*(std.Point3dArray**)self = _This;
		return self;
	}

	internal static unsafe void ClearPoint3dArray(std.Point3dArray* self)
	{
		fbf(self);
	}

	/// <summary>
	/// Int slots use typed pointer arithmetic, so _Pos 5 lands 20 bytes past the data pointer.
	/// </summary>
	internal static unsafe int* IntSlotAt(std.IntArray* self, ulong _Pos)
	{
		return *(int**)self + _Pos;
	}

	internal static unsafe int* IntSlotAtConst(std.IntArray* self, ulong _Pos)
	{
		return *(int**)self + _Pos;
	}

	internal static unsafe std.Handles.HandleC* MakeIntIterator(std.Handles.HandleC* self, std.IntArray* _This)
	{
		*(std.IntArray**)self = _This;
		return self;
	}

	/// <summary>
	/// Object entries are 32 bytes, so _Pos 3 gives the data pointer plus 96 bytes.
	/// </summary>
	internal static unsafe std.ObjectPtr* ObjectSlotAt(std.ObjectArray* self, ulong _Pos)
	{
		return (std.ObjectPtr*)(*(long*)self + (long)(_Pos * 32));
	}

	internal static unsafe std.ObjectPtr* ObjectSlotAtConst(std.ObjectArray* self, ulong _Pos)
	{
		return (std.ObjectPtr*)(*(long*)self + (long)(_Pos * 32));
	}

	internal static unsafe std.Handles3.HandleE* MakeObjectIterator(std.Handles3.HandleE* self, std.ObjectArray* _This)
	{
		*(std.ObjectArray**)self = _This;
		return self;
	}

	internal static unsafe void PushObjectBack(std.ObjectArray* self, std.ObjectPtr* _Val)
	{
		faa(self, _Val);
	}

	/// <summary>
	/// The container's first field is the data pointer itself, so recasting the container address
	/// gives the address of that field.
	/// </summary>
	internal static unsafe long** PointerArrayData(std.PointerArrayBase* self)
	{
		return (long**)self;
	}

	internal static unsafe long** PointerArrayDataConst(std.PointerArrayBase* self)
	{
		return (long**)self;
	}

	internal static unsafe std.LongAllocator* AsLongAllocator(std.PointerArrayBase* self)
	{
		return (std.LongAllocator*)self;
	}

	internal static unsafe void EraseLongRange(std.LongArrayBase* self, long* first, long* last)
	{
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape*** ShapePointerData(std.ShapePtrPointers* self)
	{
		return (VeldeVo.CPMMessageAddShape.Shape***)self;
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape*** ShapePointerDataConst(std.ShapePtrPointers* self)
	{
		return (VeldeVo.CPMMessageAddShape.Shape***)self;
	}

	internal static unsafe std.ShapeAllocator* AsShapeAllocator(std.ShapePtrPointers* self)
	{
		return (std.ShapeAllocator*)self;
	}

	internal static unsafe void ClearShapePointers(std.ShapePtrPointers* self)
	{
	}

	internal static unsafe void SwapShapeSlots(std.ShapePtrArray* self, VeldeVo.CPMMessageAddShape.Shape** first, VeldeVo.CPMMessageAddShape.Shape** last)
	{
	}

	internal static unsafe void EraseShapeRange(std.ShapePtrArray* self, VeldeVo.CPMMessageAddShape.Shape** _First, VeldeVo.CPMMessageAddShape.Shape** _Last)
	{
	}

	internal static unsafe AcGeVector3d** Vector3dPointerData(std.Vector3dPointers* self)
	{
		return (AcGeVector3d**)self;
	}

	internal static unsafe AcGeVector3d** Vector3dPointerDataConst(std.Vector3dPointers* self)
	{
		return (AcGeVector3d**)self;
	}

	internal static unsafe void ClearVector3dPointers(std.Vector3dPointers* self)
	{
	}

	internal static unsafe void EraseVector3dRange(std.Vector3dArray* self, AcGeVector3d* _First, AcGeVector3d* _Last)
	{
	}

	internal static unsafe AcGePoint3d** Point3dPointerData(std.Point3dPointers* self)
	{
		return (AcGePoint3d**)self;
	}

	internal static unsafe AcGePoint3d** Point3dPointerDataConst(std.Point3dPointers* self)
	{
		return (AcGePoint3d**)self;
	}

	internal static unsafe void ClearPoint3dPointers(std.Point3dPointers* self)
	{
	}

	internal static unsafe void ErasePoint3dRange(std.Point3dArray* self, AcGePoint3d* _First, AcGePoint3d* _Last)
	{
	}

	internal static unsafe void EraseObjectRange(std.ObjectArray* self, std.ObjectPtr* first, std.ObjectPtr* last)
	{
	}

	internal static unsafe std.LongAllocator* AsLongBaseAllocator(std.LongBase* self)
	{
		return (std.LongAllocator*)self;
	}

	internal static unsafe std.LongPointerTraits* AsLongPointerTraits(std.PointerArrayBase* self)
	{
		return (std.LongPointerTraits*)self;
	}

	internal static unsafe std.LongPointerTraits* AsLongPointerTraitsConst(std.PointerArrayBase* self)
	{
		return (std.LongPointerTraits*)self;
	}

	internal static unsafe void ClearPointerArray(std.PointerArrayBase* self)
	{
	}

	internal static unsafe void EraseLongSpan(std.LongArrayBase* self, long* _First, long* _Last)
	{
	}

	internal static unsafe std.ShapeAllocator* AsShapeBaseAllocator(std.ShapeBase* self)
	{
		return (std.ShapeAllocator*)self;
	}

	internal static unsafe std.ShapePointerTraits* AsShapePointerTraits(std.ShapePtrPointers* self)
	{
		return (std.ShapePointerTraits*)self;
	}

	internal static unsafe std.ShapePointerTraits* AsShapePointerTraitsConst(std.ShapePtrPointers* self)
	{
		return (std.ShapePointerTraits*)self;
	}

	internal static unsafe std.Vector3dPointerTraits* AsVector3dPointerTraits(std.Vector3dPointers* self)
	{
		return (std.Vector3dPointerTraits*)self;
	}

	internal static unsafe std.Vector3dPointerTraits* AsVector3dPointerTraitsConst(std.Vector3dPointers* self)
	{
		return (std.Vector3dPointerTraits*)self;
	}

	internal static unsafe std.Vector3dAllocator* AsVector3dAllocator(std.Vector3dPointers* self)
	{
		return (std.Vector3dAllocator*)self;
	}

	internal static unsafe std.Point3dPointerTraits* AsPoint3dPointerTraits(std.Point3dPointers* self)
	{
		return (std.Point3dPointerTraits*)self;
	}

	internal static unsafe std.Point3dPointerTraits* AsPoint3dPointerTraitsConst(std.Point3dPointers* self)
	{
		return (std.Point3dPointerTraits*)self;
	}

	internal static unsafe std.Point3dAllocator* AsPoint3dAllocator(std.Point3dPointers* self)
	{
		return (std.Point3dAllocator*)self;
	}

	internal static unsafe std.LongPointerTraits* AsLongBaseTraits(std.LongBase* self)
	{
		return (std.LongPointerTraits*)self;
	}

	internal static unsafe std.LongPointerTraits* AsLongBaseTraitsConst(std.LongBase* self)
	{
		return (std.LongPointerTraits*)self;
	}

	internal static unsafe std.ShapePointerTraits* AsShapePointerTraitsFromBase(std.ShapeBase* self)
	{
		return (std.ShapePointerTraits*)self;
	}

	internal static unsafe std.ShapePointerTraits* AsShapePointerTraitsFromBaseConst(std.ShapeBase* self)
	{
		return (std.ShapePointerTraits*)self;
	}

	internal static unsafe std.Vector3dPointerTraits* AsVector3dPointerTraitsFromBase(std.Vector3dBase* self)
	{
		return (std.Vector3dPointerTraits*)self;
	}

	internal static unsafe std.Vector3dPointerTraits* AsVector3dPointerTraitsFromBaseConst(std.Vector3dBase* self)
	{
		return (std.Vector3dPointerTraits*)self;
	}

	internal static unsafe std.Vector3dAllocator* AsVector3dAllocatorFromBase(std.Vector3dBase* self)
	{
		return (std.Vector3dAllocator*)self;
	}

	internal static unsafe std.Point3dPointerTraits* AsPoint3dPointerTraitsFromBase(std.Point3dBase* self)
	{
		return (std.Point3dPointerTraits*)self;
	}

	internal static unsafe std.Point3dPointerTraits* AsPoint3dPointerTraitsFromBaseConst(std.Point3dBase* self)
	{
		return (std.Point3dPointerTraits*)self;
	}

	internal static unsafe std.Point3dAllocator* AsPoint3dAllocatorFromBase(std.Point3dBase* self)
	{
		return (std.Point3dAllocator*)self;
	}

	internal static unsafe long* ForwardLongPointer(long* _Arg)
	{
		return _Arg;
	}

	internal static unsafe long* IdentityLongPointer(long* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Plain value copy into the slot; the allocator argument is not used.
	/// </summary>
	internal static unsafe void CopyLongValue(std.LongAllocator* allocator, long* _Ptr, long* _Val)
	{
		*_Ptr = *_Val;
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape** ForwardShapePointer(VeldeVo.CPMMessageAddShape.Shape** _Arg)
	{
		return _Arg;
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape** IdentityShapePointer(VeldeVo.CPMMessageAddShape.Shape** _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void CopyShapeValue(std.ShapeAllocator* allocator, VeldeVo.CPMMessageAddShape.Shape** _Ptr, VeldeVo.CPMMessageAddShape.Shape** _Val)
	{
		*_Ptr = *_Val;
	}

	internal static unsafe std.ObjectPtr* ForwardObjectPointer(std.ObjectPtr* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Unlike the long and shape versions, the 32-byte entry is not assigned directly but passed to
	/// jic with both pointers.
	/// </summary>
	internal static unsafe void CopyObjectValue(std.ObjectAllocator* allocator, std.ObjectPtr* _Ptr, std.ObjectPtr* _Val)
	{
		jic(_Ptr, _Val);
	}

	internal static unsafe void DestroyShapeRange(VeldeVo.CPMMessageAddShape.Shape** _First, VeldeVo.CPMMessageAddShape.Shape** _Last, std.ShapeAllocator* _Al)
	{
	}

	internal static unsafe void DestroyVector3dRange(AcGeVector3d* _First, AcGeVector3d* _Last, std.Vector3dAllocator* _Al)
	{
	}

	internal static unsafe void DestroyPoint3dRange(AcGePoint3d* _First, AcGePoint3d* _Last, std.Point3dAllocator* _Al)
	{
	}

	internal static unsafe void DestroyLongRange(long* _First, long* _Last, std.LongAllocator* _Al)
	{
	}

	/// <summary>
	/// Forwards to fjf with the array recast as its allocator; MoveLongRangeAndReturn makes the
	/// same call but passes on fjf's returned pointer.
	/// </summary>
	internal static unsafe void MoveLongRangeInto(std.LongArrayBase* self, long* _First, long* _Last, long* _Dest)
	{
		fjf(_First, _Last, _Dest, (std.LongAllocator*)self);
	}

	internal static unsafe long* MoveLongRangeAndReturn(std.LongArrayBase* self, long* _First, long* _Last, long* _Dest)
	{
		return fjf(_First, _Last, _Dest, (std.LongAllocator*)self);
	}

	/// <summary>
	/// Largest long count whose byte size, at eight per element, fits in 64 bits; it matches the
	/// overflow threshold in AllocateLongBuffer.
	/// </summary>
	internal static unsafe ulong MaxLongCount(std.LongArrayBase* self)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe long* AllocateLongBuffer(std.LongAllocator* self, ulong _Count)
	{
		ulong size = 8 * _Count;
		// Saturating to ulong.MaxValue stops a wrapped product from becoming a small request; the
		// saturated size then takes the ebj branch.
		if (_Count > 2305843009213693951uL)
		{
			size = ulong.MaxValue;
		}
		void* P;
		// The split is at 4096 bytes inclusive, so a request of exactly 4096 bytes goes to ebj and
		// not @new.
		if (size >= 4096)
		{
			P = ebj(size);
		}
		else if (size != 0)
		{
			P = @new(size);
		}
		else
		{
			// A zero count allocates nothing, so the returned buffer is null, not a zero-length
			// block.
			P = null;
		}
		return (long*)P;
	}

	internal static unsafe std.LongAllocator* ForwardLongAllocator(std.LongAllocator* self)
	{
		return self;
	}

	internal static unsafe void MoveShapeRangeInto(std.ShapePtrArray* self, VeldeVo.CPMMessageAddShape.Shape** _First, VeldeVo.CPMMessageAddShape.Shape** _Last, VeldeVo.CPMMessageAddShape.Shape** _Dest)
	{
		fjh(_First, _Last, _Dest, (std.ShapeAllocator*)self);
	}

	internal static unsafe VeldeVo.CPMMessageAddShape.Shape** MoveShapeRangeAndReturn(std.ShapePtrArray* self, VeldeVo.CPMMessageAddShape.Shape** _First, VeldeVo.CPMMessageAddShape.Shape** _Last, VeldeVo.CPMMessageAddShape.Shape** _Dest)
	{
		return fjh(_First, _Last, _Dest, (std.ShapeAllocator*)self);
	}

	internal static unsafe ulong MaxShapeCount(std.ShapePtrArray* self)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Same routing as AllocateLongBuffer, because shape pointers are also eight bytes: 600
	/// pointers is 4800 bytes and goes to ebj.
	/// </summary>
	internal static unsafe VeldeVo.CPMMessageAddShape.Shape** AllocateShapeBuffer(std.ShapeAllocator* self, ulong _Count)
	{
		ulong size = 8 * _Count;
		if (_Count > 2305843009213693951uL)
		{
			size = ulong.MaxValue;
		}
		void* P;
		if (size >= 4096)
		{
			P = ebj(size);
		}
		else if (size != 0)
		{
			P = @new(size);
		}
		else
		{
			P = null;
		}
		return (VeldeVo.CPMMessageAddShape.Shape**)P;
	}

	internal static unsafe std.ShapeAllocator* ForwardShapeAllocator(std.ShapeAllocator* self)
	{
		return self;
	}

	internal static unsafe void SwapVector3dRange(std.Vector3dArray* self, AcGeVector3d* first, AcGeVector3d* last)
	{
	}

	internal static unsafe void MoveVector3dRangeInto(std.Vector3dArray* self, AcGeVector3d* _First, AcGeVector3d* _Last, AcGeVector3d* _Dest)
	{
		fjn(_First, _Last, _Dest, (std.Vector3dAllocator*)self);
	}

	internal static unsafe ulong MaxVector3dCount(std.Vector3dArray* self)
	{
		return 768614336404564650uL;
	}

	internal static unsafe AcGeVector3d* AllocateVector3dBuffer(std.Vector3dAllocator* self, ulong _Count)
	{
		ulong size = 24 * _Count;
		// The threshold is ulong.MaxValue / 24, the largest count whose product with 24 does not
		// wrap; it matches MaxVector3dCount.
		if (_Count > 768614336404564650uL)
		{
			size = ulong.MaxValue;
		}
		void* P;
		if (size >= 4096)
		{
			P = ebj(size);
		}
		else if (size != 0)
		{
			P = @new(size);
		}
		else
		{
			P = null;
		}
		return (AcGeVector3d*)P;
	}

	internal static unsafe std.Vector3dAllocator* ForwardVector3dAllocator(std.Vector3dAllocator* self)
	{
		return self;
	}

	internal static unsafe void SwapPoint3dRange(std.Point3dArray* self, AcGePoint3d* first, AcGePoint3d* last)
	{
	}

	internal static unsafe void MovePoint3dRangeInto(std.Point3dArray* self, AcGePoint3d* _First, AcGePoint3d* _Last, AcGePoint3d* _Dest)
	{
		fjp(_First, _Last, _Dest, (std.Point3dAllocator*)self);
	}

	internal static unsafe ulong MaxPoint3dCount(std.Point3dArray* self)
	{
		return 768614336404564650uL;
	}

	/// <summary>
	/// Same 24-byte sizing and routing as AllocateVector3dBuffer; only the returned pointer type
	/// differs.
	/// </summary>
	internal static unsafe AcGePoint3d* AllocatePoint3dBuffer(std.Point3dAllocator* self, ulong _Count)
	{
		ulong size = 24 * _Count;
		if (_Count > 768614336404564650uL)
		{
			size = ulong.MaxValue;
		}
		void* P;
		if (size >= 4096)
		{
			P = ebj(size);
		}
		else if (size != 0)
		{
			P = @new(size);
		}
		else
		{
			P = null;
		}
		return (AcGePoint3d*)P;
	}

	internal static unsafe std.Point3dAllocator* ForwardPoint3dAllocator(std.Point3dAllocator* self)
	{
		return self;
	}

	internal static unsafe void SwapIntRange(std.IntArray* self, int* first, int* last)
	{
	}

	internal static unsafe void MoveIntRangeInto(std.IntArray* self, int* _First, int* _Last, int* _Dest)
	{
		fjr(_First, _Last, _Dest, (std.IntAllocator*)self);
	}

	internal static unsafe ulong MaxIntCount(std.IntArray* self)
	{
		return 4611686018427387903uL;
	}

	internal static unsafe int* AllocateIntBuffer(std.IntAllocator* self, ulong _Count)
	{
		ulong size = 4 * _Count;
		if (_Count > 4611686018427387903uL)
		{
			size = ulong.MaxValue;
		}
		void* P;
		if (size >= 4096)
		{
			P = ebj(size);
		}
		else if (size != 0)
		{
			P = @new(size);
		}
		else
		{
			P = null;
		}
		return (int*)P;
	}

	internal static unsafe std.IntAllocator* ForwardIntAllocator(std.IntAllocator* self)
	{
		return self;
	}

	internal static unsafe void MoveObjectRangeInto(std.ObjectArray* self, std.ObjectPtr* _First, std.ObjectPtr* _Last, std.ObjectPtr* _Dest)
	{
		fjk(_First, _Last, _Dest, (std.ObjectAllocator*)self);
	}

	internal static unsafe std.ObjectPtr* MoveObjectRangeAndReturn(std.ObjectArray* self, std.ObjectPtr* _First, std.ObjectPtr* _Last, std.ObjectPtr* _Dest)
	{
		return fjk(_First, _Last, _Dest, (std.ObjectAllocator*)self);
	}

	internal static unsafe ulong MaxObjectCount(std.ObjectArray* self)
	{
		return 576460752303423487uL;
	}

	internal static unsafe std.ObjectPtr* AllocateObjectBuffer(std.ObjectAllocator* self, ulong _Count)
	{
		ulong size = 32 * _Count;
		if (_Count > 576460752303423487uL)
		{
			size = ulong.MaxValue;
		}
		void* P;
		if (size >= 4096)
		{
			P = ebj(size);
		}
		else if (size != 0)
		{
			P = @new(size);
		}
		else
		{
			P = null;
		}
		return (std.ObjectPtr*)P;
	}

	internal static unsafe std.ObjectAllocator* ForwardObjectAllocator(std.ObjectAllocator* self)
	{
		return self;
	}

	internal static unsafe ulong MaxLongAllocCount(std.LongAllocator* allocator)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe std.LongAllocator* AsLongAllocatorFromPointers(std.PointerArrayBase* self)
	{
		return (std.LongAllocator*)self;
	}

	/// <summary>
	/// The tag only picks the overload; the move is the same fjf call as MoveLongRangeInto. The
	/// shape, vector, point, int and object Tagged versions below follow the same pattern.
	/// </summary>
	internal static unsafe void MoveLongRangeTagged(std.LongArrayBase* self, long* _First, long* _Last, long* _Dest, std.PlacementTagA tag)
	{
		fjf(_First, _Last, _Dest, (std.LongAllocator*)self);
	}

	internal static unsafe ulong MaxShapeAllocCount(std.ShapeAllocator* allocator)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe std.ShapeAllocator* AsShapeAllocatorFromPointers(std.ShapePtrPointers* self)
	{
		return (std.ShapeAllocator*)self;
	}

	internal static unsafe void MoveShapeRangeTagged(std.ShapePtrArray* self, VeldeVo.CPMMessageAddShape.Shape** _First, VeldeVo.CPMMessageAddShape.Shape** _Last, VeldeVo.CPMMessageAddShape.Shape** _Dest, std.PlacementTagA tag)
	{
		fjh(_First, _Last, _Dest, (std.ShapeAllocator*)self);
	}

	internal static unsafe ulong MaxVector3dAllocCount(std.Vector3dAllocator* allocator)
	{
		return 768614336404564650uL;
	}

	internal static unsafe std.Vector3dAllocator* AsVector3dAllocatorFromPointers(std.Vector3dPointers* self)
	{
		return (std.Vector3dAllocator*)self;
	}

	internal static unsafe void MoveVector3dRangeTagged(std.Vector3dArray* self, AcGeVector3d* _First, AcGeVector3d* _Last, AcGeVector3d* _Dest, std.PlacementTagB tag)
	{
		fjn(_First, _Last, _Dest, (std.Vector3dAllocator*)self);
	}

	internal static unsafe ulong MaxPoint3dAllocCount(std.Point3dAllocator* allocator)
	{
		return 768614336404564650uL;
	}

	internal static unsafe std.Point3dAllocator* AsPoint3dAllocatorFromPointers(std.Point3dPointers* self)
	{
		return (std.Point3dAllocator*)self;
	}

	internal static unsafe void MovePoint3dRangeTagged(std.Point3dArray* self, AcGePoint3d* _First, AcGePoint3d* _Last, AcGePoint3d* _Dest, std.PlacementTagB tag)
	{
		fjp(_First, _Last, _Dest, (std.Point3dAllocator*)self);
	}

	internal static unsafe ulong MaxIntAllocCount(std.IntAllocator* allocator)
	{
		return 4611686018427387903uL;
	}

	internal static unsafe std.IntAllocator* AsIntAllocator(std.IntPointers* self)
	{
		return (std.IntAllocator*)self;
	}

	internal static unsafe void MoveIntRangeTagged(std.IntArray* self, int* _First, int* _Last, int* _Dest, std.PlacementTagA tag)
	{
		fjr(_First, _Last, _Dest, (std.IntAllocator*)self);
	}

	internal static unsafe ulong MaxObjectAllocCount(std.ObjectAllocator* allocator)
	{
		return 576460752303423487uL;
	}

	internal static unsafe std.ObjectAllocator* AsObjectAllocator(std.ObjectBase* self)
	{
		return (std.ObjectAllocator*)self;
	}

	internal static unsafe void MoveObjectRangeTagged(std.ObjectArray* self, std.ObjectPtr* _First, std.ObjectPtr* _Last, std.ObjectPtr* _Dest, std.PlacementTagA tag)
	{
		fjk(_First, _Last, _Dest, (std.ObjectAllocator*)self);
	}

	internal static unsafe std.LongAllocator* AsLongBaseAllocatorConst(std.LongBase* self)
	{
		return (std.LongAllocator*)self;
	}

	internal static unsafe std.ShapeAllocator* AsShapeBaseAllocatorConst(std.ShapeBase* self)
	{
		return (std.ShapeAllocator*)self;
	}

	internal static unsafe std.Vector3dAllocator* AsVector3dBaseAllocatorConst(std.Vector3dBase* self)
	{
		return (std.Vector3dAllocator*)self;
	}

	internal static unsafe std.Point3dAllocator* AsPoint3dBaseAllocatorConst(std.Point3dBase* self)
	{
		return (std.Point3dAllocator*)self;
	}

	internal static unsafe std.IntAllocator* AsIntBaseAllocator(std.IntBase* self)
	{
		return (std.IntAllocator*)self;
	}

	internal static unsafe std.ObjectAllocator* AsObjectRootAllocator(std.ObjectRoot* self)
	{
		return (std.ObjectAllocator*)self;
	}

	/// <summary>
	/// Builds a split-DWG-file message on the native heap and returns it as the base message type;
	/// the 136-byte size used for allocation must match the size passed to delete.
	/// </summary>
	internal static unsafe VeldeVo.CPMMessageStruct* CreateSplitDwgFileMessage()
	{
		VeldeVo.CPMMessageSplitDwgFile* ptr = (VeldeVo.CPMMessageSplitDwgFile*)@new(136uL);
		// Set to true only after building succeeds, so the finally block can tell a normal exit
		// from an exception thrown inside emo.
		bool constructed = false;
		VeldeVo.CPMMessageSplitDwgFile* result;
		try
		{
			if (ptr != null)
			{
				// emo builds the message in place in the fresh block, and its return value becomes
				// the result.
				result = emo(ptr);
			}
			else
			{
				result = null;
			}
			// Also reached when @new returned null; then delete gets a null pointer only on an
			// exception path, which this branch cannot take.
			constructed = true;
		}
		finally
		{
			// If emo threw, the flag is still false, so the block is freed before the exception
			// spreads, and no half-built message leaks.
			if (!constructed)
			{
				delete((void*)ptr, 136uL);
			}
		}
		// The caller receives the message through the base CPMMessageStruct pointer.
		return (VeldeVo.CPMMessageStruct*)result;
	}

	/// <summary>
	/// Same allocate, build and free-on-throw pattern as CreateSplitDwgFileMessage, with a 56-byte
	/// block built in place by enz.
	/// </summary>
	internal static unsafe VeldeVo.CPMMessageStruct* CreateAddLayerMessage()
	{
		VeldeVo.CPMMessageAddLayer* ptr = (VeldeVo.CPMMessageAddLayer*)@new(56uL);
		bool constructed = false;
		VeldeVo.CPMMessageAddLayer* result;
		try
		{
			if (ptr != null)
			{
				result = enz(ptr);
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)ptr, 56uL);
			}
		}
		return (VeldeVo.CPMMessageStruct*)result;
	}
}
