/*
 * Keeps a base point, a direction vector and one double. Only the double is loaded from the native
 * CPDParm block at Init. GjPdParm adds no data and forwards setup, serialization and disposal to
 * CBmGJ_EntParm.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;
using ENTIIMPSTRUCT = VeldeVo.Common.BmCalParm.CPDParm;

namespace VeldeVo.Common.BmCalParm
{
	//平行构件参数
	public partial class CBmPDParm: CBmEntParm
	{
		private CPoint3d m_PtBase;
		private CVector3d m_Vect;
		private double m_BG;
		public CPoint3d PtBase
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
		public double BG
		{
			get
			{
				return m_BG;
			}
			set
			{
				m_BG = value;
			}
		}

		protected unsafe void Init()
		{
			base.Init();
			// Copied once from the block behind m_pImp cast to CPDParm, so later sets of BG change
			// only this field. PtBase and Vect are not read here.
			m_BG = NativeImp.GetBG((ENTIIMPSTRUCT*)m_pImp);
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

	public partial class GjPdParm : CBmGJ_EntParm
	{
		#region
		#endregion
		protected void Init()
		{
			base.Init();
		}

		/// <summary>
		/// Passes the base serialization result through unchanged.
		/// </summary>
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
