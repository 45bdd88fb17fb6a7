/*
 * Two entity parameter classes that add no fields of their own. Setup, serialization and disposal
 * forward to CBmEntParm, and each class disposes its own part before the base.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
	//多线信息参数
	public partial class CBmMultiLineEntParm: CBmEntParm
	{
		protected void Init()
		{
			base.Init();
		}

		/// <summary>
		/// Passes the base result through, so nothing beyond the base data is written to pParm.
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

	//单线参数信息 斜柱线 构造线
	public partial class CBmOneLineEntParm: CBmEntParm
	{
		protected void Init()
		{
			base.Init();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected override unsafe bool SerializeImp(CPmEntParm* pParm)
		{
			return base.SerializeImp(pParm) ? true : false;
		}

		//释放非托管资源
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// DisposeImp is inside try so that base.Dispose still runs if it throws.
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
