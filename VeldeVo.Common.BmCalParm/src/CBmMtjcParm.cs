/*
 * Keeps the parameters of a module floor joint in managed fields, next to a few fixed-size native
 * blocks. MtjcJointParm stores its geometry, mode values and per-item lists only on the managed
 * side. Its nested PlaneBoundsParm and PolyArcParm, and the separate MtjcBjmItem, each allocate a
 * native block with NativeImp.New in their constructor and run a native constructor on it.
 * PlaneBoundsParm and MtjcBjmItem later destroy that block and free it with the same size.
 * GjMtjcParm groups MtjcBjmItem objects with a list of handles. The two entity classes dispose
 * their own part first, and a finally block makes sure the base dispose still runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using VeldeVo.Common.CADBase;

//==================================================
using XMJIMPSTRUCT = VeldeVo.Common.BmCalParm.CMtjcParm.CXMjParm;
using LXMJIMPSTRUCT = VeldeVo.Common.BmCalParm.CAreaEntParm.CLxParm;

namespace VeldeVo.Common.BmCalParm
{
	//模块楼层组成信息
	public partial class MtjcJointParm : CBmEntParm
	{
		#region 变量区

		//计算面积
		List<double> m_ArrQj;

		private CPolyline m_JMPOLY;
		private int m_MTJMode;
		private double m_Jdbg;
		private CVector3d m_VctJMDir;

		//模块楼层数据
		private List<CPolyline> m_ArrBD;

		//斜面计算信息
		private MtjcJointParm.PlaneBoundsParm m_XMJParm;

		//立线计算信息
		private MtjcJointParm.PolyArcParm m_LxMjParm;
		
		//净面积数据数组
		private List<int> m_Arr_FPMode;
		private List<double> m_Arr_ALength;
		private List<double> m_Arr_BLength;
		private List<int> m_Arr_WTFMode;
		private List<double> m_Arr_WTF_GCLength;
		private List<double> m_Arr_WTF_XSLength;
		private List<ulong> m_Arr_BJM_MTJCHandle;
		private List<int> m_Arr_BJM_TopCD;
		private List<int> m_Arr_BJM_BottomCD;
		private List<double> m_Arr_BJM_Ang;

		#endregion
		public CPolyline JMPOLY
		{
			set
			{
				m_JMPOLY = value;
			}
			get
			{
				return m_JMPOLY;
			}
		}
		public int MTJMode
		{
			set
			{
				m_MTJMode = value;
			}
			get
			{
				return m_MTJMode;
			}
		}
		public double Jdbg
		{
			set
			{
				m_Jdbg = value;
			}
			get
			{
				return m_Jdbg;
			}
		}
		public CVector3d VctJMDir
		{
			set
			{
				m_VctJMDir = value;
			}
			get
			{
				return m_VctJMDir;
			}
		}
		/// <summary>
		/// The setter keeps the caller's list itself, not a copy, so later edits made through
		/// either reference are shared. Every list property in this class behaves this way.
		/// </summary>
		public List<CPolyline> ArrBD
		{
			set
			{
				m_ArrBD = value;
			}
			get
			{
				return m_ArrBD;
			}
		}
		public PlaneBoundsParm XMJParm
		{
			get 
			{
				return m_XMJParm;
			}
			set 
			{ 
				m_XMJParm = value; 
			}
		}

		public PolyArcParm LxMjParm
		{
			get 
			{ 
				return m_LxMjParm; 
			}
			set 
			{
				m_LxMjParm = value;
			}
		}

		//-2或2扩大
		public List<int> Arr_FPMode
		{
			set
			{
				m_Arr_FPMode = value;
			}
			get
			{
				return m_Arr_FPMode;
			}
		}

		//A户型扩大值
		public List<double> Arr_ALength
		{
			set
			{
				m_Arr_ALength = value;
			}
			get
			{
				return m_Arr_ALength;
			}
		}
		//B套区扩大值
		public List<double> Arr_BLength
		{
			set
			{
				m_Arr_BLength = value;
			}
			get
			{
				return m_Arr_BLength;
			}
		}
		//倒墙方式
		public List<int> Arr_WTFMode
		{
			set
			{
				m_Arr_WTFMode = value;
			}
			get
			{
				return m_Arr_WTFMode;
			}
		}
		//贯穿值
		public List<double> Arr_WTF_GCLength
		{
			set
			{
				m_Arr_WTF_GCLength = value;
			}
			get
			{
				return m_Arr_WTF_GCLength;
			}
		}
		//相交值
		public List<double> Arr_WTF_XSLength
		{
			set
			{
				m_Arr_WTF_XSLength = value;
			}
			get
			{
				return m_Arr_WTF_XSLength;
			}
		}
		public List<ulong> Arr_BJM_MTJCHandle
		{
			set
			{
				m_Arr_BJM_MTJCHandle = value;
			}
			get
			{
				return m_Arr_BJM_MTJCHandle;
			}
		}
		public List<int> Arr_BJM_TopCD
		{
			set
			{
				m_Arr_BJM_TopCD = value;
			}
			get
			{
				return m_Arr_BJM_TopCD;
			}
		}
		public List<int> Arr_BJM_BottomCD
		{
			set
			{
				m_Arr_BJM_BottomCD = value;
			}
			get
			{
				return m_Arr_BJM_BottomCD;
			}
		}
		public List<double> Arr_BJM_Ang
		{
			set
			{
				m_Arr_BJM_Ang = value;
			}
			get
			{
				return m_Arr_BJM_Ang;
			}
		}
		public List<double> ArrQj
		{
			set
			{
				m_ArrQj = value;
			}
			get
			{
				return m_ArrQj;
			}
		}

		/// <summary>
		/// This method is declared without override, so a call through a base reference runs only
		/// the base version. It forwards to the base and sets none of the fields above, so the
		/// lists stay null until they are assigned.
		/// </summary>
		protected void Init()
		{
			base.Init();
		}

		//释放非托管资源
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// On the disposing path this class's own part is released first. The finally block
			// makes sure base.Dispose still runs if DisposeImp throws. With disposing false, only
			// the base is called.
			if(disposing)
			{
				try
				{				
					DisposeImp();
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
			else
				base.Dispose(disposing);
		}

		//模块楼层组成参数斜面计算参数
		//模块楼层组成参数立线计算参数
		#region 斜面、立线计算参数
		//单户或多户建筑面积计算斜面参数
		public class PlaneBoundsParm:IDisposable
		{
			//变量区
			internal unsafe XMJIMPSTRUCT* m_pImp;

			private CPoint3d m_PtPlane1;
			private CPoint3d m_PtPlane2;
			private CPoint3d m_PtPlane3;
			private CPoint3d m_PtTop;
			private CPoint3d m_PtBottom;

			/// <summary>
			/// Allocates a 120-byte native block and constructs the native parameter in it. If New
			/// returns null, m_pImp stays null and DisposeImp later skips it. If the native
			/// constructor throws, the raw block is freed with the same size before the exception
			/// propagates, so the block is not leaked. Init then resets the managed points.
			/// </summary>
			public unsafe PlaneBoundsParm()
			{
				XMJIMPSTRUCT* h = (XMJIMPSTRUCT*)NativeImp.New(120);
				try
				{
					m_pImp = (h != null) ? NativeImp.ConstructXMjParm(h) : null;
				}
				catch
				{
					NativeImp.Delete(h, 120);
					throw;
				}
				Init();
			}

			//释放非托管内存
			private unsafe void DisposeImp()
			{
				// As in MtjcBjmItem, the native destructor runs before the block is freed, and
				// m_pImp is cleared so a second Dispose frees nothing.
				if(m_pImp != null)
				{
					NativeImp.DestructXMjParm(m_pImp);
					NativeImp.Delete(m_pImp, 120);
					m_pImp = null;
				}
			}

			public CPoint3d PtPlane1
			{
				set
				{
					m_PtPlane1 = value;
				}
				get
				{
					return m_PtPlane1;
				}
			}
			public CPoint3d PtPlane2
			{
				set
				{
					m_PtPlane2 = value;
				}
				get
				{
					return m_PtPlane2;
				}
			}
			public CPoint3d PtPlane3
			{
				set
				{
					m_PtPlane3 = value;
				}
				get
				{
					return m_PtPlane3;
				}
			}
			public CPoint3d PtTop
			{
				set
				{
					m_PtTop = value;
				}
				get
				{
					return m_PtTop;
				}
			}
			public CPoint3d PtBottom
			{
				set
				{
					m_PtBottom = value;
				}
				get
				{
					return m_PtBottom;
				}
			}
			
			//初始化
			protected void Init()
			{
				// The five points start at the origin. They are held only in managed fields and
				// are not read from the native block here.
				m_PtPlane1 = CPoint3d.kOrigin;
				m_PtPlane2 = CPoint3d.kOrigin;
				m_PtPlane3 = CPoint3d.kOrigin;
				m_PtTop = CPoint3d.kOrigin;
				m_PtBottom = CPoint3d.kOrigin;
			}

			/// <summary>
			/// Only the disposing path frees the native block. A call with false releases nothing.
			/// </summary>
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if(disposing)
				{
					DisposeImp();
				}
			}
			
			/// <summary>
			/// After the native block is released here, finalization is suppressed for this object.
			/// </summary>
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		//单户或多户建筑面积计算真实立线参数
		public partial class PolyArcParm:IDisposable
		{
			internal unsafe LXMJIMPSTRUCT* m_pImp;
			private CPolyline m_PolyArc1;
			private CPolyline m_PolyArc2;
			private double m_BG1;
			private double m_BG2;
			private double m_BG3;
			private double m_BG4;

			/// <summary>
			/// Uses the same allocate, construct and free-on-failure sequence as PlaneBoundsParm,
			/// but with a 432-byte block. The size passed to Delete must match the one passed to
			/// New.
			/// </summary>
			public unsafe PolyArcParm()
			{
				LXMJIMPSTRUCT* h = (LXMJIMPSTRUCT*)NativeImp.New(432);
				try
				{
					m_pImp = (h != null) ? NativeImp.ConstructLxParm(h) : null;
				}
				catch
				{
					NativeImp.Delete(h, 432);
					throw;
				}
				Init();
			}

			public CPolyline PolyArc1
			{
				set
				{
					m_PolyArc1 = value;
				}
				get
				{
					return m_PolyArc1;
				}
			}
			public CPolyline PolyArc2
			{
				set
				{
					m_PolyArc2 = value;
				}
				get
				{
					return m_PolyArc2;
				}
			}
			public double BG1
			{
				set
				{
					m_BG1 = value;
				}
				get
				{
					return m_BG1;
				}
			}
			public double BG2
			{
				set
				{
					m_BG2 = value;
				}
				get
				{
					return m_BG2;
				}
			}
			public double BG3
			{
				set
				{
					m_BG3 = value;
				}
				get
				{
					return m_BG3;
				}
			}
			public double BG4
			{
				set
				{
					m_BG4 = value;
				}
				get
				{
					return m_BG4;
				}
			}
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if(disposing)
				{					
					DisposeImp();
				}
			}
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
		#endregion
		
	}

	/// <summary>
	/// One joint item: four managed values plus a 24-byte native CMtjcBjm block. The constructor
	/// creates the block and DisposeImp destroys and frees it.
	/// </summary>
	public class MtjcBjmItem:IDisposable
	{
		//变量区
		internal unsafe CMtjcBjm* m_pImp;

		private UInt64 m_BJM_MTJCHandle;
		private UInt16 m_BJM_TopCD;
		private UInt16 m_BJM_BottomCD;
		private double m_BJM_Ang;

		public unsafe MtjcBjmItem()
		{
			CMtjcBjm* h = (CMtjcBjm*)NativeImp.New(24);
			try
			{
				// A null allocation leaves m_pImp null instead of constructing on it, and Init
				// still runs afterwards.
				m_pImp = (h != null) ? NativeImp.ConstructMtjcBjm(h) : null;
			}
			catch
			{
				NativeImp.Delete(h, 24);
				throw;
			}
			Init();
		}
		
		//释放非托管内存
		private unsafe void DisposeImp()
		{
			// A local copy is checked so a null pointer, from a failed allocation or an earlier
			// Dispose, is skipped.
			var h = m_pImp;
			if(h!= null)
			{
				NativeImp.DestructMtjcBjm(h);
				NativeImp.Delete(h, 24);
				m_pImp = null;
			}
		}

		
		public UInt64 BJM_MTJCHandle
		{
			get
			{
				return m_BJM_MTJCHandle;
			}
			set
			{
				m_BJM_MTJCHandle = value;
			}
			
		}
		/// <summary>
		/// This property is UInt16, while MtjcJointParm.Arr_BJM_TopCD and Arr_BJM_BottomCD hold
		/// int. Copying from those lists needs a cast, and values outside 0 to 65535 do not fit.
		/// </summary>
		public UInt16 BJM_TopCD
		{
			get
			{
				return m_BJM_TopCD;
			}
			set
			{
				m_BJM_TopCD = value;
			}
			
		}
		public UInt16 BJM_BottomCD
		{
			get
			{
				return m_BJM_BottomCD;
			}
			set
			{
				m_BJM_BottomCD = value;
			}
			
		}
		public double BJM_Ang
		{
			get
			{
				return m_BJM_Ang;
			}
			set
			{
				m_BJM_Ang = value;
			}
			
		}

		/// <summary>
		/// Zeroes the four managed values. They are neither read from nor written to the native
		/// block in this class.
		/// </summary>
		protected void Init()
		{
			m_BJM_MTJCHandle = 0;
			m_BJM_TopCD = 0;
			m_BJM_BottomCD = 0;
			m_BJM_Ang = 0.0;
		}

		//释放非托管资源
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
				DisposeImp();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	public partial class GjMtjcParm:CBmGJ_EntParm
	{
		//变量区 动态码
		private List<MtjcBjmItem> m_Arr_MJBJM;
		private List<ulong> m_HldsJK;

		public List<MtjcBjmItem> Arr_MJBJM
		{
			set
			{
				m_Arr_MJBJM = value;
			}
			get
			{
				return m_Arr_MJBJM;
			}
		}

		public List<ulong> HldsJK
		{
			set
			{
				m_HldsJK = value;
			}
			get
			{
				return m_HldsJK;
			}
		}
		/// <summary>
		/// After the base setup both lists are reset to null, so code that reads Arr_MJBJM or
		/// HldsJK must assign them first or handle null.
		/// </summary>
		protected void Init()
		{
			base.Init();
			m_Arr_MJBJM = null;
			m_HldsJK = null;
		}

		/// <summary>
		/// Returns the base result unchanged; the conditional only restates it as true or false.
		/// Neither Arr_MJBJM nor HldsJK is written into pParm by this override.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
		{
			return base.SerializeImp(pParm) ? true : false;
		}

		//释放非托管资源
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Uses the same release order as MtjcJointParm.Dispose: own part first, then the base
			// in a finally block.
			if(disposing)
			{
				try
				{
					DisposeImp();
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
			else
				base.Dispose(disposing);
		}
	}
} 
