/*
 * Adds no state to its base class: setup and serialization defer to the base, and disposal
 * releases managed resources before the base teardown.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace VeldeVo.Common.BmCalParm
{
	public partial class CBmLXBanParm : CBmEntParm
	{
		protected void Init()
		{
			base.Init();
		}

		/// <summary>
		/// Returns true only when the base serialization into pParm succeeds.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected unsafe override bool SerializeImp(CPmEntParm* pParm)
		{
			bool result;
			if (base.SerializeImp(pParm))
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// When not disposing, only the base cleanup runs and ReleaseManaged is skipped.
			if (!disposing)
			{
				base.Dispose(false);
			}
			else
			{
				try
				{
					this.ReleaseManaged();
				}
				finally
				{
					base.Dispose(true);
				}
			}
		}
	}
}
