namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    
    /// <summary>
    /// Adds no fields, so its serialization uses the CPmEntParm block exactly as the base class
    /// does.
    /// </summary>
    public class CBmLianLiangParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        /// <summary>
        /// The result is marshalled as a one-byte boolean to match the native signature.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        protected unsafe override bool SerializeImp(CPmEntParm* pParm)
        {
            return base.SerializeImp(pParm);
        }
    }
}
