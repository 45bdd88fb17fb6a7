/*
 * Copies six numeric values from a native CPCDiffParm block into managed fields at Init. The base
 * point and direction vector exist only on the managed side. Property setters change just the
 * managed copies. CBmGJ_PCDiffParm adds no data and forwards setup, serialization and disposal to
 * CBmGJ_EntParm, releasing its own part first.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;
using ENTIIMPSTRUCT = VeldeVo.Common.BmCalParm.CPCDiffParm;

namespace VeldeVo.Common.BmCalParm
{//PC板轨迹参数
	public partial class CBmPCDiffParm: CBmEntParm
	{
		#region 变量
		private double m_BlButtomBG;
		private CPoint3d m_PtBase;
		private CVector3d m_VctDirc;
		private double m_BlDK1;
		private double m_BlDK2;
		private double m_BlPCAng;
		private double m_BlQH1;
		private double m_BlQH2;
		#endregion
		public double BlButtomBG
		{
			get
			{
				return m_BlButtomBG;
			}
			set
			{
				m_BlButtomBG = value;
			}
		}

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
		public CVector3d VctDirc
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

		public double BlDK1
		{
			get
			{
				return m_BlDK1;
			}
			set
			{
				m_BlDK1 = value;
			}
		}
		public double BlDK2
		{
			get
			{
				return m_BlDK2;
			}
			set
			{
				m_BlDK2 = value;
			}
		}
		public double BlPCAng
		{
			get
			{
				return m_BlPCAng;
			}
			set
			{
				m_BlPCAng = value;
			}
		}

		public double BlQH1
		{
			get
			{
				return m_BlQH1;
			}
			set
			{
				m_BlQH1 = value;
			}
		}
		public double BlQH2
		{
			get
			{
				return m_BlQH2;
			}
			set
			{
				m_BlQH2 = value;
			}
		}

		protected unsafe void Init()
		{
			base.Init();
			// Each read casts m_pImp to CPCDiffParm and copies one value once, after the base
			// setup. PtBase and VctDirc are not loaded here and keep their defaults until they are
			// set.
			m_BlButtomBG = NativeImp.GetButtomBG((ENTIIMPSTRUCT*)m_pImp);
			m_BlDK1 = NativeImp.GetDK1((ENTIIMPSTRUCT*)m_pImp);
			m_BlDK2 = NativeImp.GetDK2((ENTIIMPSTRUCT*)m_pImp);
			m_BlPCAng = NativeImp.GetPCAng((ENTIIMPSTRUCT*)m_pImp);
			m_BlQH1 = NativeImp.GetQH1((ENTIIMPSTRUCT*)m_pImp);
			m_BlQH2 = NativeImp.GetQH2((ENTIIMPSTRUCT*)m_pImp);
		}
		//释放非托管资源
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// This class's own part is released first. The finally block makes sure the base still
			// disposes if that throws, and a call with false goes straight to the base.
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

	public partial class CBmGJ_PCDiffParm : CBmGJ_EntParm
	{
		#region
		#endregion

		protected void Init()
		{
			base.Init();
		}

		/// <summary>
		/// Returns the base's serialization result as it is.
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
