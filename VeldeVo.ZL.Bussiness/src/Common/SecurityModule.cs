/*
 * Holds an empty static Initialize method and empty instance and static constructors, each marked
 * NoInlining so the JIT does not inline them.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace VeldeVo.ZL.Bussiness.Common
{
    internal class SecurityModule
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SecurityModule()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static SecurityModule()
		{
		}

		private static bool initialized;
	}
}
