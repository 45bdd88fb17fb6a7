/*
 * A CBmGJ_EntParm parameter holding one handle, HdlLiangZZ. Its Init is empty and does not call
 * base.Init.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    
    public class CBmGJ_LiangParm : CBmGJ_EntParm
    {
        protected void Init()
        {
        }

        public ulong HdlLiangZZ { get; set; }
    }
}
