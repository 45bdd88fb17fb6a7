/*
 * Defines managed parameter classes, several of which pair public properties with a block of
 * native memory driven through Module1. The two standalone wrappers, CBmRoofSubParm and
 * CBmSimSTJSJParm, allocate a fixed-size raw block with Module1.@new and construct it in place.
 * They tear it down with a Destruct call followed by Module1.delete, and clear the pointer so a
 * second release does nothing. The partial subclasses of CBmEntParm and CBmGJ_EntParm work on an
 * inherited m_pImp: their Init runs base.Init first, then casts that pointer and copies scalar
 * values from the matching Module1 getters. Their Dispose overrides run the class's own _dtor and
 * then, inside a finally, base.Dispose(true).
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// Owns one 400-byte native block, created by the constructor and held in m_pImp. The public
    /// properties are plain managed fields; nothing in this class copies them into the native block
    /// or reads them back from it. The class declares no finalizer, so the block is released only
    /// when Dispose() is called.
    /// </summary>
    public class CBmRoofSubParm: IDisposable
    {
        private VeldeVo.Common.CADBase.CPolyline m_Polyline;
        private double m_NoXieBg;
        private bool m_B_Type;
        private VeldeVo.Common.CADBase.CPoint3d m_Point1;
        private VeldeVo.Common.CADBase.CPoint3d m_Point2;
        private VeldeVo.Common.CADBase.CPoint3d m_Point3;
        private VeldeVo.Common.CADBase.CPoint3d m_Pt_TopMost;
        private VeldeVo.Common.CADBase.CPoint3d m_Pt_BotMost;
        /// <summary>
        /// Holds whatever list reference the setter receives, with no copy. Changes the caller
        /// makes to that list afterwards are visible through DArr_dQjArr, and the field is null
        /// until it is assigned.
        /// </summary>
        private List<double> m_DArr_dQjArr;
        private int m_S_roomComId;
        /// <summary>
        /// Stores the caller's list by reference, like m_DArr_dQjArr, and is null until set.
        /// Nothing here disposes or inspects the polylines it contains.
        /// </summary>
        private List<VeldeVo.Common.CADBase.CPolyline> m_ArrBD;
        /// <summary>
        /// The pointer is null in two cases: after _dtor has run, or when Module1.@new returned
        /// null. It is internal so other code in the assembly can hand it to Module1 functions.
        /// </summary>
        internal unsafe CRoofSubParm* m_pImp;
        
        /// <summary>
        /// Unlike CBmSimSTJSJParm, this constructor does not call Init. Init is empty here, so no
        /// managed field is filled from the native block at construction.
        /// </summary>
        public unsafe CBmRoofSubParm()
        {
            unchecked
            {
                // The size 400 passed here must equal the size given to Module1.delete in the
                // catch block and in _dtor. Changing one without the others would free a block
                // with the wrong size.
                CRoofSubParm* pCls = (CRoofSubParm*) Module1.@new(400ul);
                try
                {
                    // ConstructRoofSubParm initialises the raw block in place and its result becomes the owned
                    // pointer; if it throws, the block is freed before the exception is rethrown,
                    // so a failed construction leaks nothing.
                    m_pImp = (null != pCls) ? Module1.ConstructRoofSubParm(pCls) 
                      : (CRoofSubParm*) 0L;
                }
                catch
                {
                    // Only the raw memory is freed here, not torn down with DestructRoofSubParm, because
                    // initialisation did not complete.
                    Module1.delete((void*) pCls, 400ul);
                    // A bare throw rethrows the original exception with its stack intact, so the
                    // caller sees the failure from ConstructRoofSubParm itself.
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Releases the native object in two steps: DestructRoofSubParm first tears down its contents, then delete
        /// returns the 400-byte block. Reversing these would run the teardown on freed memory.
        /// </summary>
        private unsafe void _dtor()
        {
            unchecked
            {
                // Reading the field into a local lets the null test and both native calls work on
                // one value, even though m_pImp is cleared afterwards.
                CRoofSubParm* pImp = m_pImp;
                // The null test turns a second Dispose, or disposal after a null allocation, into
                // a no-op instead of a second Destruct/delete on the same address.
                if ((CRoofSubParm*) 0L != pImp)
                {
                    Module1.DestructRoofSubParm(pImp);
                    Module1.delete((void*) pImp, 400ul);
                    // Clearing the field is what makes repeated disposal harmless; without it a
                    // second call would destruct and free memory that is already released.
                    m_pImp = null;
                }
            }
        }
        
        /// <summary>
        /// The setter keeps the reference it is given, so the polyline object is shared with the
        /// caller rather than copied.
        /// </summary>
        public VeldeVo.Common.CADBase.CPolyline Polyline
        {
            get
            {
                return m_Polyline;
            }
            set
            {
                m_Polyline = value;
            }
        }
        
        /// <summary>
        /// This field is never loaded from the native block, so it reads 0 until a caller assigns
        /// it.
        /// </summary>
        public double NoXieBg
        {
            get
            {
                return m_NoXieBg;
            }
            set
            {
                m_NoXieBg = value;
            }
        }
        
        /// <summary>
        /// The MarshalAs U1 attributes describe the bool as a single byte wherever these accessors
        /// cross an interop boundary. In managed code they simply read and write m_B_Type.
        /// </summary>
        public bool B_Type
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_B_Type;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_B_Type = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d Point1
        {
            get
            {
                return m_Point1;
            }
            set
            {
                m_Point1 = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d Point2
        {
            get
            {
                return m_Point2;
            }
            set
            {
                m_Point2 = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d Point3
        {
            get
            {
                return m_Point3;
            }
            set
            {
                m_Point3 = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d Pt_TopMost
        {
            get
            {
                return m_Pt_TopMost;
            }
            set
            {
                m_Pt_TopMost = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d Pt_BotMost
        {
            get
            {
                return m_Pt_BotMost;
            }
            set
            {
                m_Pt_BotMost = value;
            }
        }
        
        /// <summary>
        /// Returns the stored reference itself, so callers can add to or clear the list in place;
        /// the result may be null.
        /// </summary>
        public List<double> DArr_dQjArr
        {
            get
            {
                return m_DArr_dQjArr;
            }
            set
            {
                m_DArr_dQjArr = value;
            }
        }
        
        /// <summary>
        /// This is an int field that defaults to 0. It is neither validated nor synchronised with
        /// native data.
        /// </summary>
        public int S_roomComId
        {
            get
            {
                return m_S_roomComId;
            }
            set
            {
                m_S_roomComId = value;
            }
        }
        
        public List<VeldeVo.Common.CADBase.CPolyline> ArrBD
        {
            get
            {
                return m_ArrBD;
            }
            set
            {
                m_ArrBD = value;
            }
        }
        
        /// <summary>
        /// This method is empty and the constructor never calls it, so calling it has no effect on
        /// the object's state.
        /// </summary>
        internal void Init()
        {
        }
        
        /// <summary>
        /// Only the disposing == true path frees the native block. A call with false does nothing,
        /// so the block would leak if this were ever reached from a finalizer-only path.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool 
          disposing)
        {
            if (disposing)
            {
                unchecked
                {
                    _dtor();
                }
            }
        }
        
        /// <summary>
        /// After Dispose(true) releases the block, SuppressFinalize tells the runtime this object
        /// needs no finalization. A second call reaches _dtor, finds m_pImp null and returns.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
    
    public partial class CBmRoofParm: CBmEntParm
    {
        /// <summary>
        /// This is a public field, so callers may replace it or leave it null. Each CBmRoofSubParm
        /// in it owns its own 400-byte native block, which is released by that element's own
        /// Dispose.
        /// </summary>
        public List<CBmRoofSubParm> ArrSubRoof;
        
        /// <summary>
        /// Because this Init is declared with new, it hides the base method instead of overriding
        /// it. A call made through a CBmEntParm reference runs the base version only. This version
        /// adds nothing beyond base.Init.
        /// </summary>
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// The attribute lets exception handling in this method observe corrupted-state exceptions
        /// coming from native code under .NET Framework. The finally block ensures
        /// base.Dispose(true) still runs when _dtor throws, and the exception then continues to the
        /// caller.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // This class's _dtor runs before the base class's Dispose(true), so this level
                    // is torn down first and the base releases its state last.
                    _dtor();
                    // The return sits inside the try, so the finally still runs
                    // base.Dispose(true), and the trailing base.Dispose(false) is reached only
                    // when disposing is false.
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmGJ_RoofParm: CBmGJ_EntParm
    {
        /// <summary>
        /// Hides the base Init with new. Calls made through a CBmGJ_EntParm reference do not reach
        /// this method, and this one only forwards to base.Init.
        /// </summary>
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// Passes the same native pointer straight to the base implementation and returns its
        /// result unchanged. This level serializes nothing extra.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        /// <summary>
        /// Follows the same order as CBmRoofParm. With disposing true, _dtor runs,
        /// base.Dispose(true) runs in the finally block, and the method returns. With disposing
        /// false, only base.Dispose(false) runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmRoomParm: CBmEntParm
    {
        /// <summary>
        /// This list holds ulong handle values by reference and is null until assigned. Nothing in
        /// this class checks that the handles are valid.
        /// </summary>
        private List<ulong> m_TpHandles;
        /// <summary>
        /// This field defaults to 0 and is set only through the LdmHandle setter; Init does not
        /// read it from native data.
        /// </summary>
        private ulong m_LdmHandle;
        /// <summary>
        /// Like m_TpHandles, this list is stored by reference and starts out null.
        /// </summary>
        private List<ulong> m_HdlsWallDe;
        
        public List<ulong> TpHandles
        {
            get
            {
                return m_TpHandles;
            }
            set
            {
                m_TpHandles = value;
            }
        }
        
        public ulong LdmHandle
        {
            get
            {
                return m_LdmHandle;
            }
            set
            {
                m_LdmHandle = value;
            }
        }
        
        public List<ulong> HdlsWallDe
        {
            get
            {
                return m_HdlsWallDe;
            }
            set
            {
                m_HdlsWallDe = value;
            }
        }
        
        /// <summary>
        /// Declared with new, so it hides CBmEntParm.Init rather than overriding it. It only
        /// delegates to the base.
        /// </summary>
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// When _dtor throws, the finally block still calls base.Dispose(true) before the exception
        /// propagates, so the base class's release is not skipped.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmGJ_RoomParm: CBmGJ_EntParm
    {
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// Returns exactly what the base serializer returns for the same pointer. CBmGJ_RoomParm
        /// adds no state of its own to serialize.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        /// <summary>
        /// With disposing true, the method returns from inside the try block after the finally has
        /// run base.Dispose(true). The trailing base.Dispose(false) is therefore reached only on
        /// the false path.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    /// <summary>
    /// This class holds no state, and its constructor and _dtor are empty. Dispose has no
    /// observable effect beyond SuppressFinalize, but the class can still be used in a using
    /// statement.
    /// </summary>
    public class CBmSerializeParm: IDisposable
    {
        public CBmSerializeParm()
        {
        }
        
        private void _dtor()
        {
        }
        
        /// <summary>
        /// Even with disposing true, this only calls the empty _dtor, so the value of disposing
        /// changes nothing here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                unchecked
                {
                    _dtor();
                }
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
    
    public partial class CBmSGDParm: CBmEntParm
    {
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// Unlike the GJ classes, this override takes a CPmEntParm pointer. It forwards that
        /// pointer to the base implementation unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        /// <summary>
        /// The order matches the other CBmEntParm subclasses: this class's _dtor runs first, and
        /// base.Dispose(true) runs in the finally block even when _dtor fails.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmSSParm: CBmEntParm
    {
        /// <summary>
        /// Init does not fill PtBase, Poly or Vect. They stay at their defaults until a caller sets
        /// them.
        /// </summary>
        private VeldeVo.Common.CADBase.CPoint3d m_PtBase;
        private VeldeVo.Common.CADBase.CPolyline m_Poly;
        private VeldeVo.Common.CADBase.CVector3d m_Vect;
        /// <summary>
        /// Of this class's four fields, this is the only one Init loads from native data. It is
        /// loaded once, so later changes on the native side are not seen here.
        /// </summary>
        private double m_TopBG;
        
        public VeldeVo.Common.CADBase.CPoint3d PtBase
        {
            get
            {
                return m_PtBase;
            }
            set
            {
                m_PtBase = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPolyline Poly
        {
            get
            {
                return m_Poly;
            }
            set
            {
                m_Poly = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CVector3d Vect
        {
            get
            {
                return m_Vect;
            }
            set
            {
                m_Vect = value;
            }
        }
        
        public double TopBG
        {
            get
            {
                return m_TopBG;
            }
            set
            {
                m_TopBG = value;
            }
        }
        
        /// <summary>
        /// base.Init runs before GetTopBG is called. The inherited m_pImp is reinterpreted as
        /// CSSParm* with no type check, so the native object it points to must really be a CSSParm.
        /// </summary>
        protected unsafe new void Init()
        {
            base.Init();
            // Copies the value once into the managed field. Assigning TopBG later changes only
            // m_TopBG, because this class shows no code that writes it back through m_pImp.
            m_TopBG = Module1.GetTopBG((CSSParm*) m_pImp);
        }
        
        /// <summary>
        /// Cleanup order here is this class's _dtor first, then base.Dispose(true) in the finally
        /// block. When disposing is false, only base.Dispose(false) runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmGJ_SSParm: CBmGJ_EntParm
    {
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// Forwards the CGJ_EntParm pointer to the base implementation and returns its bool
        /// unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        /// <summary>
        /// If _dtor throws, base.Dispose(true) still runs in the finally block, and the exception
        /// then leaves this method.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmSteelBarParm: CBmEntParm
    {
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// A pass-through to the base serializer over the CPmEntParm pointer, adding no fields of
        /// its own.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        /// <summary>
        /// Same sequence as the other overrides: _dtor, then base.Dispose(true) from the finally
        /// block. The false path skips _dtor and calls base.Dispose(false).
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmStepExParm: CBmEntParm
    {
        /// <summary>
        /// The three polylines and m_Vect are held by reference and never filled by Init, so each
        /// starts out null or default.
        /// </summary>
        private VeldeVo.Common.CADBase.CPolyline m_Poly;
        private VeldeVo.Common.CADBase.CPolyline m_PolyBound;
        private VeldeVo.Common.CADBase.CPolyline m_PolyMin;
        private VeldeVo.Common.CADBase.CVector3d m_Vect;
        /// <summary>
        /// This list is stored as given, with no copy, and is null until assigned.
        /// </summary>
        private List<double> m_DArrBG;
        private double m_Length;
        
        public VeldeVo.Common.CADBase.CPolyline Poly
        {
            get
            {
                return m_Poly;
            }
            set
            {
                m_Poly = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPolyline PolyBound
        {
            get
            {
                return m_PolyBound;
            }
            set
            {
                m_PolyBound = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPolyline PolyMin
        {
            get
            {
                return m_PolyMin;
            }
            set
            {
                m_PolyMin = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CVector3d Vect
        {
            get
            {
                return m_Vect;
            }
            set
            {
                m_Vect = value;
            }
        }
        
        public List<double> DArrBG
        {
            get
            {
                return m_DArrBG;
            }
            set
            {
                m_DArrBG = value;
            }
        }
        
        public double Length
        {
            get
            {
                return m_Length;
            }
            set
            {
                m_Length = value;
            }
        }
        
        /// <summary>
        /// base.Init runs first, and then Length is read through m_pImp cast to CStepExParm*. The
        /// cast assumes the inherited native object has that type; nothing here checks it.
        /// </summary>
        protected unsafe new void Init()
        {
            base.Init();
            // A one-time copy of the native value. Setting Length afterwards does not reach the
            // native object in the code here.
            m_Length = Module1.GetLength((CStepExParm*) m_pImp);
        }
        
        /// <summary>
        /// The finally block ensures the base class's Dispose(true) runs after this class's _dtor,
        /// whether or not _dtor throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmGJ_StepExParm: CBmGJ_EntParm
    {
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// Returns the base result for the same pointer without adding any data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmStepParm: CBmEntParm
    {
        /// <summary>
        /// Init does not load PtBase or Vect; only m_Bg comes from native data.
        /// </summary>
        private VeldeVo.Common.CADBase.CPoint3d m_PtBase;
        private VeldeVo.Common.CADBase.CVector3d m_Vect;
        private double m_Bg;
        
        public VeldeVo.Common.CADBase.CPoint3d PtBase
        {
            get
            {
                return m_PtBase;
            }
            set
            {
                m_PtBase = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CVector3d Vect
        {
            get
            {
                return m_Vect;
            }
            set
            {
                m_Vect = value;
            }
        }
        
        public double Bg
        {
            get
            {
                return m_Bg;
            }
            set
            {
                m_Bg = value;
            }
        }
        
        /// <summary>
        /// Calls base.Init first, then reads Bg through the inherited pointer cast to CStepParm*.
        /// The native object must be a CStepParm for that read to be meaningful.
        /// </summary>
        protected unsafe new void Init()
        {
            base.Init();
            m_Bg = Module1.GetBg((CStepParm*) m_pImp);
        }
        
        /// <summary>
        /// This class's _dtor runs before base.Dispose(true). A throw from _dtor still lets the
        /// base release run, through the finally block.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmGJ_StepParm: CBmGJ_EntParm
    {
        protected new void Init()
        {
            base.Init();
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        /// <summary>
        /// Dispose(true) runs _dtor and then base.Dispose(true); Dispose(false) runs only
        /// base.Dispose(false).
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    /// <summary>
    /// Owns one 240-byte native block allocated and constructed in its constructor. Unlike
    /// CBmRoofSubParm, it calls Init at construction, so Depht starts as the value read from native
    /// data. The block is freed only through Dispose.
    /// </summary>
    public class CBmSimSTJSJParm: IDisposable
    {
        private VeldeVo.Common.CADBase.CPolyline m_PolyLine;
        private List<double> m_Stjsj_Pitches;
        private double m_Depht;
        private ulong m_JsjMjHandle;
        /// <summary>
        /// This is typed as the nested CSimSTJSJParm, so Init can pass it to GetDepht without a
        /// cast. It is null after _dtor or after a null allocation.
        /// </summary>
        internal unsafe CSTJSJParm.CSimSTJSJParm* m_pImp;
        
        public unsafe CBmSimSTJSJParm()
        {
            unchecked
            {
                // The size 240 passed here has to match both delete calls, the one in the catch
                // block and the one in _dtor.
                CSTJSJParm.CSimSTJSJParm* pCls = (CSTJSJParm.CSimSTJSJParm*
                  ) Module1.@new(240ul);
                try
                {
                    m_pImp = (null != pCls) ? Module1.ConstructSimSTJSJParm(pCls) 
                      : (CSTJSJParm.CSimSTJSJParm*) 0L;
                }
                catch
                {
                    Module1.delete((void*) pCls, 240ul);
                    // Rethrowing after delete means the constructor never completes, so Init is
                    // not reached when construction fails.
                    throw;
                }
            }
            // Init runs even when allocation returned null, so GetDepht then receives a null pointer;
            // keep this call after the pointer is assigned.
            Init();
        }
        
        /// <summary>
        /// DestructSimSTJSJParm tears down the contents before delete frees the block; m_pImp is cleared so
        /// disposing twice is harmless.
        /// </summary>
        private unsafe void _dtor()
        {
            unchecked
            {
                CSTJSJParm.CSimSTJSJParm* pImp = m_pImp;
                if ((CSTJSJParm.CSimSTJSJParm*) 0L != pImp)
                {
                    Module1.DestructSimSTJSJParm(pImp);
                    Module1.delete((void*) pImp, 240ul);
                    m_pImp = null;
                }
            }
        }
        
        public VeldeVo.Common.CADBase.CPolyline PolyLine
        {
            get
            {
                return m_PolyLine;
            }
            set
            {
                m_PolyLine = value;
            }
        }
        
        /// <summary>
        /// This list is held by reference and is not filled from native data, so it is null until a
        /// caller assigns it.
        /// </summary>
        public List<double> Stjsj_Pitches
        {
            get
            {
                return m_Stjsj_Pitches;
            }
            set
            {
                m_Stjsj_Pitches = value;
            }
        }
        
        /// <summary>
        /// Depht is loaded once, when the constructor calls Init. A later assignment updates only
        /// the managed field, and native changes made after construction are not reflected here.
        /// </summary>
        public double Depht
        {
            get
            {
                return m_Depht;
            }
            set
            {
                m_Depht = value;
            }
        }
        
        /// <summary>
        /// This handle value defaults to 0 and is not read from native data.
        /// </summary>
        public ulong JsjMjHandle
        {
            get
            {
                return m_JsjMjHandle;
            }
            set
            {
                m_JsjMjHandle = value;
            }
        }
        
        /// <summary>
        /// This Init is internal and not virtual. It reads Depht from the native block and leaves
        /// the other fields untouched.
        /// </summary>
        internal unsafe void Init()
        {
            m_Depht = Module1.GetDepht(m_pImp);
        }
        
        /// <summary>
        /// The native block is released only when disposing is true; a call with false does
        /// nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                unchecked
                {
                    _dtor();
                }
            }
        }
        
        /// <summary>
        /// A second call leaves the object unchanged, because _dtor sees m_pImp already null.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
    
    public partial class CBmSTJSJParm: CBmEntParm
    {
        /// <summary>
        /// This public field may be null. Each element owns its own 240-byte native block, which is
        /// released by that element's own Dispose.
        /// </summary>
        public List<CBmSimSTJSJParm> ArrSubStjsj;
        
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// This class's _dtor runs first, and base.Dispose(true) follows in the finally block even
        /// if _dtor throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmGJ_STJSJParm: CBmGJ_EntParm
    {
        /// <summary>
        /// This list and the two polylines below are stored by reference. Init does not fill any of
        /// them.
        /// </summary>
        private List<double> m_ArrPitch;
        private VeldeVo.Common.CADBase.CPolyline m_PolylineTop;
        private VeldeVo.Common.CADBase.CPolyline m_PlyBoundZoom;
        
        public List<double> ArrPitch
        {
            get
            {
                return m_ArrPitch;
            }
            set
            {
                m_ArrPitch = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPolyline PolylineTop
        {
            get
            {
                return m_PolylineTop;
            }
            set
            {
                m_PolylineTop = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPolyline PlyBoundZoom
        {
            get
            {
                return m_PlyBoundZoom;
            }
            set
            {
                m_PlyBoundZoom = value;
            }
        }
        
        /// <summary>
        /// Declared with new, so a call through a CBmGJ_EntParm reference skips it. It only calls
        /// base.Init.
        /// </summary>
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// The pattern is the same: with disposing true, _dtor runs and base.Dispose(true) follows
        /// in the finally block; with disposing false, only base.Dispose(false) runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmTcqParm: CBmEntParm
    {
        /// <summary>
        /// Of these fields, Init loads only the six doubles from native data. The points, the
        /// polyline and the four CBorder values stay at their defaults until set.
        /// </summary>
        private VeldeVo.Common.CADBase.CPoint3d m_PtZxBegin;
        private VeldeVo.Common.CADBase.CPoint3d m_PtZxEnd;
        private double m_ZxBulge;
        private VeldeVo.Common.CADBase.CPolyline m_WallBoundPoly;
        private VeldeVo.Common.CADBase.CBorder m_BrdLeftBxOfWall;
        private VeldeVo.Common.CADBase.CBorder m_BrdRightBxOfWall;
        private VeldeVo.Common.CADBase.CBorder m_BrdBeginBxOfWall;
        private VeldeVo.Common.CADBase.CBorder m_BrdEndBxOfWall;
        private double m_StartDingBg;
        private double m_EndDingBg;
        private double m_StartDibg;
        private double m_EndDibg;
        private double m_Area;
        
        public VeldeVo.Common.CADBase.CPoint3d PtZxBegin
        {
            get
            {
                return m_PtZxBegin;
            }
            set
            {
                m_PtZxBegin = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d PtZxEnd
        {
            get
            {
                return m_PtZxEnd;
            }
            set
            {
                m_PtZxEnd = value;
            }
        }
        
        public double ZxBulge
        {
            get
            {
                return m_ZxBulge;
            }
            set
            {
                m_ZxBulge = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPolyline WallBoundPoly
        {
            get
            {
                return m_WallBoundPoly;
            }
            set
            {
                m_WallBoundPoly = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CBorder BrdLeftBxOfWall
        {
            get
            {
                return m_BrdLeftBxOfWall;
            }
            set
            {
                m_BrdLeftBxOfWall = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CBorder BrdRightBxOfWall
        {
            get
            {
                return m_BrdRightBxOfWall;
            }
            set
            {
                m_BrdRightBxOfWall = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CBorder BrdBeginBxOfWall
        {
            get
            {
                return m_BrdBeginBxOfWall;
            }
            set
            {
                m_BrdBeginBxOfWall = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CBorder BrdEndBxOfWall
        {
            get
            {
                return m_BrdEndBxOfWall;
            }
            set
            {
                m_BrdEndBxOfWall = value;
            }
        }
        
        public double StartDingBg
        {
            get
            {
                return m_StartDingBg;
            }
            set
            {
                m_StartDingBg = value;
            }
        }
        
        public double EndDingBg
        {
            get
            {
                return m_EndDingBg;
            }
            set
            {
                m_EndDingBg = value;
            }
        }
        
        public double StartDibg
        {
            get
            {
                return m_StartDibg;
            }
            set
            {
                m_StartDibg = value;
            }
        }
        
        public double EndDibg
        {
            get
            {
                return m_EndDibg;
            }
            set
            {
                m_EndDibg = value;
            }
        }
        
        public double Area
        {
            get
            {
                return m_Area;
            }
            set
            {
                m_Area = value;
            }
        }
        
        /// <summary>
        /// base.Init runs first, and then each of the six getters receives the same pointer cast to
        /// CTcqParm*. Each value is copied once. The order of these reads does not matter, since
        /// none feeds into another.
        /// </summary>
        protected unsafe new void Init()
        {
            base.Init();
            m_ZxBulge = Module1.GetZxBulge((CTcqParm*) m_pImp);
            m_StartDingBg = Module1.GetStartDingBg((CTcqParm*) m_pImp);
            m_EndDingBg = Module1.GetEndDingBg((CTcqParm*) m_pImp);
            m_StartDibg = Module1.GetStartDibg((CTcqParm*) m_pImp);
            m_EndDibg = Module1.GetEndDibg((CTcqParm*) m_pImp);
            // Area is copied from native data, not calculated from WallBoundPoly or the points; if
            // those change later, Area does not follow.
            m_Area = Module1.GetArea((CTcqParm*) m_pImp);
        }
        
        /// <summary>
        /// If _dtor throws, base.Dispose(true) still runs from the finally block before the
        /// exception propagates.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmGJ_TcqParm: CBmGJ_EntParm
    {
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// Returns the base result for the same CGJ_EntParm pointer; there is no extra
        /// serialization at this level.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        /// <summary>
        /// Dispose(true) runs _dtor and then base.Dispose(true); Dispose(false) runs
        /// base.Dispose(false) alone.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmTiaoJiParm: CBmEntParm
    {
        private VeldeVo.Common.CADBase.CPoint3d m_PtZxBegin;
        private VeldeVo.Common.CADBase.CPoint3d m_PtZxEnd;
        private double m_ZxBulge;
        /// <summary>
        /// This is an int read from native data in Init; no range is enforced here.
        /// </summary>
        private int m_TJMode;
        private double m_Jdbg;
        private VeldeVo.Common.CADBase.CVector3d m_StartDir;
        private VeldeVo.Common.CADBase.CVector3d m_EndDir;
        private VeldeVo.Common.CADBase.CPoint3d m_JMLeftPoint;
        private VeldeVo.Common.CADBase.CPoint3d m_JMRightPoint;
        private VeldeVo.Common.CADBase.CPoint3d m_PtJMBottomLeftPoint;
        private VeldeVo.Common.CADBase.CPoint3d m_PtJMBottomRightPoint;
        private int m_PxSe;
        private double m_BlInsertPtBG;
        /// <summary>
        /// The two lists are independent references; nothing here checks that they have the same
        /// length or that their entries line up.
        /// </summary>
        private List<ulong> m_HdlsWallOnMe;
        private List<double> m_ArrWidthOfWallOnMe;
        
        public VeldeVo.Common.CADBase.CPoint3d PtZxBegin
        {
            get
            {
                return m_PtZxBegin;
            }
            set
            {
                m_PtZxBegin = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d PtZxEnd
        {
            get
            {
                return m_PtZxEnd;
            }
            set
            {
                m_PtZxEnd = value;
            }
        }
        
        public double ZxBulge
        {
            get
            {
                return m_ZxBulge;
            }
            set
            {
                m_ZxBulge = value;
            }
        }
        
        public int TJMode
        {
            get
            {
                return m_TJMode;
            }
            set
            {
                m_TJMode = value;
            }
        }
        
        public double Jdbg
        {
            get
            {
                return m_Jdbg;
            }
            set
            {
                m_Jdbg = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CVector3d StartDir
        {
            get
            {
                return m_StartDir;
            }
            set
            {
                m_StartDir = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CVector3d EndDir
        {
            get
            {
                return m_EndDir;
            }
            set
            {
                m_EndDir = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d JMLeftPoint
        {
            get
            {
                return m_JMLeftPoint;
            }
            set
            {
                m_JMLeftPoint = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d JMRightPoint
        {
            get
            {
                return m_JMRightPoint;
            }
            set
            {
                m_JMRightPoint = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d PtJMBottomLeftPoint
        {
            get
            {
                return m_PtJMBottomLeftPoint;
            }
            set
            {
                m_PtJMBottomLeftPoint = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CPoint3d PtJMBottomRightPoint
        {
            get
            {
                return m_PtJMBottomRightPoint;
            }
            set
            {
                m_PtJMBottomRightPoint = value;
            }
        }
        
        public int PxSe
        {
            get
            {
                return m_PxSe;
            }
            set
            {
                m_PxSe = value;
            }
        }
        
        public double BlInsertPtBG
        {
            get
            {
                return m_BlInsertPtBG;
            }
            set
            {
                m_BlInsertPtBG = value;
            }
        }
        
        public List<ulong> HdlsWallOnMe
        {
            get
            {
                return m_HdlsWallOnMe;
            }
            set
            {
                m_HdlsWallOnMe = value;
            }
        }
        
        public List<double> ArrWidthOfWallOnMe
        {
            get
            {
                return m_ArrWidthOfWallOnMe;
            }
            set
            {
                m_ArrWidthOfWallOnMe = value;
            }
        }
        
        /// <summary>
        /// After base.Init, five scalar values are read through m_pImp cast to CTiaoJiParm*. The
        /// points, directions and lists are left as they were, so they stay at their defaults
        /// unless set elsewhere.
        /// </summary>
        protected unsafe new void Init()
        {
            base.Init();
            m_ZxBulge = Module1.GetZxBulge((CTiaoJiParm*) m_pImp);
            m_TJMode = Module1.GetTJMode((CTiaoJiParm*) m_pImp);
            m_Jdbg = Module1.GetJdbg((CTiaoJiParm*) m_pImp);
            m_PxSe = Module1.GetPxSe((CTiaoJiParm*) m_pImp);
            m_BlInsertPtBG = Module1.GetBlInsertPtBG((CTiaoJiParm*) m_pImp);
        }
        
        /// <summary>
        /// Cleanup runs this class's _dtor before base.Dispose(true), with the finally block
        /// guaranteeing the base call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmGJ_TiaoJiParm: CBmGJ_EntParm
    {
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// A pass-through that forwards the native pointer to the base serializer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmTiBanParm: CBmEntParm
    {
        /// <summary>
        /// Init does not load PtBase or VctPerpY; they start at their defaults.
        /// </summary>
        private VeldeVo.Common.CADBase.CPoint3d m_PtBase;
        private double m_RotateAngle;
        private VeldeVo.Common.CADBase.CVector3d m_VctPerpY;
        
        public VeldeVo.Common.CADBase.CPoint3d PtBase
        {
            get
            {
                return m_PtBase;
            }
            set
            {
                m_PtBase = value;
            }
        }
        
        public double RotateAngle
        {
            get
            {
                return m_RotateAngle;
            }
            set
            {
                m_RotateAngle = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CVector3d VctPerpY
        {
            get
            {
                return m_VctPerpY;
            }
            set
            {
                m_VctPerpY = value;
            }
        }
        
        /// <summary>
        /// Reads RotateAngle through the inherited pointer cast to CTiBanParm*, after base.Init has
        /// run. The value is copied once.
        /// </summary>
        protected unsafe new void Init()
        {
            base.Init();
            m_RotateAngle = Module1.GetRotateAngle((CTiBanParm*) m_pImp);
        }
        
        /// <summary>
        /// Same teardown order as the sibling classes: _dtor first, then base.Dispose(true) in the
        /// finally block.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmGJ_TiBanParm: CBmGJ_EntParm
    {
        protected new void Init()
        {
            base.Init();
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        /// <summary>
        /// The false path bypasses _dtor and calls only base.Dispose(false).
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmTWindowParm: CBmEntParm
    {
        /// <summary>
        /// PtBase and VctDirc are not read by Init and remain at their defaults until assigned.
        /// </summary>
        private VeldeVo.Common.CADBase.CPoint3d m_PtBase;
        private VeldeVo.Common.CADBase.CVector3d m_VctDirc;
        private double m_BlHeight;
        
        public VeldeVo.Common.CADBase.CPoint3d PtBase
        {
            get
            {
                return m_PtBase;
            }
            set
            {
                m_PtBase = value;
            }
        }
        
        public VeldeVo.Common.CADBase.CVector3d VctDirc
        {
            get
            {
                return m_VctDirc;
            }
            set
            {
                m_VctDirc = value;
            }
        }
        
        public double BlHeight
        {
            get
            {
                return m_BlHeight;
            }
            set
            {
                m_BlHeight = value;
            }
        }
        
        /// <summary>
        /// base.Init runs first, and then BlHeight is read once from the native object through a
        /// cast to CTWindowParm*. A later assignment to BlHeight changes only the managed field.
        /// </summary>
        protected unsafe new void Init()
        {
            base.Init();
            m_BlHeight = Module1.GetBlHeight((CTWindowParm*) m_pImp);
        }
        
        /// <summary>
        /// The finally block ensures base.Dispose(true) follows this class's _dtor even when _dtor
        /// throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
    
    public partial class CBmGJ_TWindowParm: CBmGJ_EntParm
    {
        protected new void Init()
        {
            base.Init();
        }
        
        /// <summary>
        /// Forwards the pointer to the base serializer and returns its result unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            return base.SerializeImp(pParm) ;
        }
        
        /// <summary>
        /// With disposing true, the method returns inside the try block after the finally has run
        /// base.Dispose(true); base.Dispose(false) runs only when disposing is false.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dtor();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
}
