/*
 * Holds a static _initialized flag, which the static constructor sets to false. The first call to
 * Initialize runs that static constructor before the method body.
 */
namespace VeldeVo.ZL.Cell.WinCell.Bootstrap
{
    internal class ModuleBootstrap
	{
		private static bool _initialized;

		static ModuleBootstrap()
		{
			ModuleBootstrap._initialized = false;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModuleBootstrap()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}
	}
}
