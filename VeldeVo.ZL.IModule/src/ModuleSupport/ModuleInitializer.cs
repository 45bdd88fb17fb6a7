/*
 * Declares a class whose Initialize method and static and instance constructors have empty bodies,
 * each marked not to be inlined.
 */
using System.Runtime.CompilerServices;
namespace ModuleSupport;

internal class ModuleInitializer
{
    private static bool initialized;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Initialize()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ModuleInitializer()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static ModuleInitializer()
	{
	}
}
