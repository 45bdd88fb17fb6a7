/*
 * Init reads only the IsTop flag from the native m_pImp, cast to CLiangDerocateParm*, after
 * base.Init. LiangHandle, OrderLine, Liangbrd and VctX are never filled here and keep whatever
 * callers assign.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::VeldeVo.Common.CADBase;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    
    public class CBmLiangDerocateParm : CBmEntParm
    {
        protected unsafe void Init()
        {
            base.Init();
            // A native 0 gives false, and any nonzero value gives true.
            this.IsTop = Module1.GetIsTop((CLiangDerocateParm*) m_pImp) != 0;
        }

        public ulong LiangHandle { get; set; }
        public string OrderLine { get; set; }
        public bool IsTop { get; set; }
        public CBorder Liangbrd { get; set; }
        public CVector3d VctX { get; set; }
    }
}
