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
        public static unsafe void Destroy(CopyableValue* A_0)
        {
            Module1.ReleaseCopyableValue(A_0);
        }

        [SpecialName]
        public static unsafe void CopyFrom(CopyableValue* A_0, CopyableValue* A_1)
        {
            Module1.CopyCopyableValue(A_0, A_1);
        }
    }
}
