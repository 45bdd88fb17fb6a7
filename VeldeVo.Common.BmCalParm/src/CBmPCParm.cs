/*
 * Two parameter classes with no fields of their own. CBmPCParm derives from CBmDwhEntParm and
 * GjPcParm from CBmGJ_EntParm. Both forward Init, SerializeImp and Dispose to their bases and
 * dispose their own part before the base in a finally block.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
	//PC板数据 
	public partial class CBmPCParm: CBmDwhEntParm
	{
		#region
		#endregion
		protected void Init()
		{
			base.Init();
		}

		/// <summary>
		/// Serializes exactly what CBmDwhEntParm writes; the conditional only restates its result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected override unsafe bool SerializeImp(CPmEntParm* pParm)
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

	public partial class GjPcParm: CBmGJ_EntParm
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
