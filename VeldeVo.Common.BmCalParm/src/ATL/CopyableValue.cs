namespace ATL
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This 8-byte native value has non-trivial copy and destroy operations, so it must be copied
    /// and released through these helpers rather than bitwise.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
    internal struct CopyableValue
    {
        private long value;

        [SpecialName]
        public static unsafe void Destroy(CopyableValue* target)
        {
            Module1.ReleaseCopyableValue(target);
        }

        [SpecialName]
        public static unsafe void CopyFrom(CopyableValue* target, CopyableValue* source)
        {
            Module1.CopyCopyableValue(target, source);
        }
    }
}
