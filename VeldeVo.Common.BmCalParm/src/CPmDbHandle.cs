/*
 * A struct laid out sequentially with a fixed size of 8 bytes. Its two static methods take raw
 * CPmDbHandle pointers and pass them unchanged to Module1.CopyDbHandle and
 * Module1.ReleaseDbHandle.
 */
using VeldeVo.Common.CADBase;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct CPmDbHandle
{

    private int m_handle;
    #region Special name methods
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyFrom(CPmDbHandle* pThis, CPmDbHandle* pOther)
    {
        Module1.CopyDbHandle(pThis, pOther);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void Release(CPmDbHandle* pThis)
    {
        Module1.ReleaseDbHandle(pThis);
    }
    #endregion



}
