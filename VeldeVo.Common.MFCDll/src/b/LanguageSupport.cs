/*
 * An eight-byte opaque native type whose field C# never reads.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace b
{
    [StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
    internal struct LanguageSupport
    {
        private long data;
    }
}
