/*
 * A CBmEntParm parameter holding a single CBorder, BrdMid. Init only forwards to base.Init and
 * leaves BrdMid unset.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::VeldeVo.Common.CADBase;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    
    public class CBmJiaye_QQParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        public CBorder BrdMid { get; set; }
    }
}
