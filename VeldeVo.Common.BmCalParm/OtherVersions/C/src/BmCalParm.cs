/*
 * Twelve parameter classes share one pattern: Init calls the base Init, SerializeImp passes its
 * pointer to the base serializer and returns that result, and Dispose(bool) runs a dispose helper
 * before the base dispose. The eight classes deriving from CBmGJ_EntParm take a CGJ_EntParm* and
 * call _CPmCalParm_dispose. The four deriving from CBmEntParm or CBmDwhEntParm take a CPmEntParm*
 * and call _CPmParm_dispose.
 */
namespace VeldeVo.Common.BmCalParm
{
	/// <summary>
	/// 坐标体型计算参数
	/// </summary>
	public partial class CBmGJ_TYParm : CBmGJ_EntParm
	{
		protected  void Init()
		{
			// Adds no setup of its own, so all initial state comes from the base Init.
			base.Init();
		}

		protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
		{
			// The base result is returned unchanged, so the base class alone decides whether
			// serialising through pParm succeeds.
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			// With disposing true, the helper runs first and the finally block then calls
			// base.Dispose(true) once, even if the helper throws.
			if (disposing)
			{
				try
				{
					_CPmCalParm_dispose();
					// The return still lets finally run but skips the line below, so base.Dispose
					// is never called with both true and false.
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			// Reached only when disposing is false, so the helper is skipped and only the base
			// dispose runs.
			base.Dispose(false);
		}
	}
	
	/// <summary>
	/// 窗户附表基坎参数
	/// </summary>
	public partial class GjUnitParameter : CBmGJ_EntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
		{
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Same order as the class above: helper first, base.Dispose(true) second.
					_CPmCalParm_dispose();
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
	/// 墙补充标志参数
	/// </summary>
	public partial class CBmGJ_WallDerocateParm : CBmGJ_EntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
		{
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					_CPmCalParm_dispose();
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
	

	public partial class CBmWellParm : CBmEntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		/// <summary>
		/// Classes on the CBmEntParm side serialise through a CPmEntParm pointer instead of
		/// CGJ_EntParm.
		/// </summary>
		protected override unsafe bool SerializeImp(CPmEntParm* pParm)
		{
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Classes on the CBmEntParm side use _CPmParm_dispose as their helper, not
					// _CPmCalParm_dispose.
					_CPmParm_dispose();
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
	/// 建筑工种的井
	/// </summary>
	public partial class CBmGJ_WellParm : CBmGJ_EntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
		{
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Every CBmGJ_EntParm class calls _CPmCalParm_dispose here.
					_CPmCalParm_dispose();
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
	
	public partial class CBmGJ_WinBanParm : CBmGJ_EntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
		{
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					_CPmCalParm_dispose();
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
	

	public partial class CBmWindowParm : CBmDwhEntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		/// <summary>
		/// CBmWindowParm derives from CBmDwhEntParm, yet its override takes CPmEntParm*, so that
		/// base's serializer takes the same pointer type.
		/// </summary>
		protected override unsafe bool SerializeImp(CPmEntParm* pParm)
		{
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// With disposing true, this helper runs before base.Dispose(true), as in the
					// other classes.
					_CPmParm_dispose();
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
	/// 建筑工种的窗
	/// </summary>
	public partial class CBmGJ_WindowParm : CBmGJ_EntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
		{
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					_CPmCalParm_dispose();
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
	

	public partial class WjxParameter : CBmEntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		protected override unsafe bool SerializeImp(CPmEntParm* pParm)
		{
			// Any false result from the base serializer passes straight back to the caller.
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					_CPmParm_dispose();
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
	/// 建筑工种的外部独立构件参数
	/// </summary>
	public partial class GjWjxParameter : CBmGJ_EntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
		{
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// If the helper throws, finally still calls base.Dispose(true) and the
					// exception then leaves Dispose.
					_CPmCalParm_dispose();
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
	/// 外墙外保温
	/// </summary>
	public partial class WqwbxParameter : CBmEntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		protected override unsafe bool SerializeImp(CPmEntParm* pParm)
		{
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Same helper as CBmWellParm, because both derive from CBmEntParm.
					_CPmParm_dispose();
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

	public partial class CBmGJ_YaDingParm : CBmGJ_EntParm
	{
		protected  void Init()
		{
			base.Init();
		}

		protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
		{
			return base.SerializeImp(pParm);
		}

		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// This last class follows the same order: helper, then base.Dispose(true);
					// when disposing is false only base.Dispose(false) runs.
					_CPmCalParm_dispose();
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
