/*
 * Keeps node parameters as managed fields over a native COuterWallNodeParm block. Init reads only
 * the insert-point value from native memory, so Poly, Vect and DArrBG keep their defaults until
 * they are set through their properties. CBmGJ_OuterWallNodeParm forwards setup, serialization and
 * disposal to its base.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using VeldeVo.Common.CADBase;
using ENTIIMPSTRUCT = VeldeVo.Common.BmCalParm.COuterWallNodeParm;
namespace VeldeVo.Common.BmCalParm
{
	//外墙节点参数
	public partial class CBmOuterWallNodeParm: CBmEntParm
	{
		#region
		private CPolyline m_Poly;
		private CVector3d m_Vect;
		private List<double> m_DArrBG;
		private double m_BlInsertPtBG;
		#endregion
		public CPolyline Poly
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

		public CVector3d Vect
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

		/// <summary>
		/// The setter stores the caller's list itself, so edits made later through either reference
		/// are shared.
		/// </summary>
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

		protected unsafe void Init()
		{
			base.Init();

			// Runs after base.Init. The cast reinterprets the base pointer as the node struct, so
			// m_pImp has to point at a COuterWallNodeParm.
			m_BlInsertPtBG = NativeImp.GetInsertPtBG((ENTIIMPSTRUCT*)m_pImp);
		}
		//释放非托管资源
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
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

	public partial class CBmGJ_OuterWallNodeParm : CBmGJ_EntParm
	{
		#region
		#endregion

		protected void Init()
		{
			base.Init();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
		{
			return base.SerializeImp(pParm) ? true : false;
		}

		//释放非托管资源
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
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
