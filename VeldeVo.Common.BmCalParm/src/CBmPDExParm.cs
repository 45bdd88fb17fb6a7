/*
 * Holds three polylines, a direction vector and a list of doubles, all on the managed side only.
 * Init here reads nothing from native memory, so every field keeps its default until its property
 * is set. CBmGJ_PDExParm forwards setup, serialization and disposal to its base.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
	//平行相交构件参数
	public partial class CBmPDExParm: CBmEntParm
	{
		#region 
		private CPolyline m_Poly;
		private CPolyline m_PolyBound;
		private CPolyline m_PolyMin;
		private CVector3d m_Vect;
		private List<double> m_DArrBG;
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

		public CPolyline PolyBound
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

		public CPolyline PolyMin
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
		/// The list is stored by reference, not copied, so the caller and this object share it.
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

		/// <summary>
		/// Only the base setup runs here. Poly, PolyBound, PolyMin, Vect and DArrBG are left
		/// unchanged.
		/// </summary>
		protected void Init()
		{
			base.Init();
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

	public partial class CBmGJ_PDExParm : CBmGJ_EntParm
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
			// Releases this class's own part first; the base is always disposed afterwards.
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
