/*
 * A CBmEntParm parameter with a Poly polyline and a Vect vector. Init just forwards to base.Init
 * and fills neither property.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::VeldeVo.Common.CADBase;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    
    public class CBmJiaye_QBParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        public CPolyline Poly { get; set; }
        public CVector3d Vect { get; set; }
    }
}
