/*
 * Wraps a native COuterComParm block behind m_pImp with five managed fields. Init fills three of
 * them from native memory, while Poly and Info are set only through their properties.
 * CBmGJ_OuterComParm adds no data and forwards setup, serialization and disposal to its base.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;


using ENTIIMPSTRUCT = VeldeVo.Common.BmCalParm.COuterComParm;
namespace VeldeVo.Common.BmCalParm
{
	//外墙装修参数
	public partial class CBmOuterComParm: CBmEntParm
	{
		#region
		private bool m_IsFreedomDraw;
		private CPolyline m_Poly;
		private string m_Info;
		private double m_BG;
		private double m_Quotiety;
		#endregion
		public bool IsFreedomDraw
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_IsFreedomDraw; }
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_IsFreedomDraw = value;
			}
		}

		public CPolyline Poly
		{
			set
			{
				m_Poly = value;
			}
			get
			{
				return m_Poly;
			}
		}

		public string Info
		{
			set
			{
				m_Info = value;
			}
			get
			{
				return m_Info;
			}
		}
		public double BG
		{
			set
			{
				m_BG = value;
			}
			get
			{
				return m_BG;
			}
		}
		public double Quotiety
		{
			set
			{
				m_Quotiety = value;
			}
			get
			{
				return m_Quotiety;
			}
		}

		protected unsafe void Init()
		{
			base.Init();

			// The native flag is read as an integer and folded to 0 or 1. Any nonzero value, for
			// example 2, gives true; only 0 gives false.
			byte b = (0 == NativeImp.GetIsFreedomDraw((ENTIIMPSTRUCT*)m_pImp)) ? (byte)0 : (byte)1;
			m_IsFreedomDraw = b != 0;
			// BG and Quotiety are copied once here. Later property sets change only the managed
			// fields, not the native block.
			m_BG = NativeImp.GetBG((ENTIIMPSTRUCT*)m_pImp);
			m_Quotiety = NativeImp.GetQuotiety((ENTIIMPSTRUCT*)m_pImp);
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

	public partial class CBmGJ_OuterComParm : CBmGJ_EntParm
	{
		#region
		#endregion

		protected void Init()
		{
			base.Init();
		}

		/// <summary>
		/// Returns the base result as it is.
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
