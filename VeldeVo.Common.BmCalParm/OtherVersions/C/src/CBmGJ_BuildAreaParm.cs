/*
 * Ten parameter classes follow one pattern. Init calls the base Init, SerializeImp hands its
 * pointer to the base SerializeImp and returns that result unchanged, and Dispose(bool) calls the
 * class's own Release method before the base class disposes. Seven classes derive from
 * CBmGJ_EntParm and take a CGJ_EntParm pointer. CBmDoorParm derives from CBmDwhEntParm, and
 * CBmDotEntParm and CBmDotPolyEntParm derive from CBmEntParm; all three take a CPmEntParm pointer.
 */
using VeldeVo.Common.CADBaseGlobal;
using VeldeVo.Common.BmCalParmGlobal;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_BuildAreaParm : CBmGJ_EntParm
    {
        /// <summary>
        /// Adds no setup of its own, so any defaults come from the Init reached through
        /// CBmGJ_EntParm.
        /// </summary>
        protected void Init()
        {
            {
                base.Init();
            }
        }
        /// <summary>
        /// Returns the base result as is, so a false from the base SerializeImp reaches the caller
        /// unchanged; nothing of this class is written into pParm here.
        /// </summary>
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            // If ReleaseBuildAreaParm throws, the finally block still runs base.Dispose before the
            // exception propagates.
            try
            {
                if (disposing)
                {
                    this.ReleaseBuildAreaParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
    public partial class CBmGJ_BwcParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            {
                base.Init();
            }
        }
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                // With disposing false the release call is skipped and only base.Dispose(false)
                // runs.
                if (disposing)
                {
                    this.ReleaseBwcParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
    public partial class CBmGJ_CeilingParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            {
                base.Init();
            }
        }
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            {
                // pParm is passed on untouched with no null check here, so a null pointer goes
                // straight to the base method.
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    this.ReleaseCeilingParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
    public partial class CBmGJ_CubeComParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            {
                base.Init();
            }
        }
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                // ReleaseCubeComParm runs before base.Dispose, so this class releases its part
                // while the base object has not yet been disposed.
                if (disposing)
                {
                    this.ReleaseCubeComParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
    public partial class CBmGJ_DiaoJinParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            {
                base.Init();
            }
        }
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Skipped when disposing is false; base.Dispose(false) still runs from the finally
                // block.
                if (disposing)
                {
                    this.ReleaseDiaoJinParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
    public partial class CBmGJ_DkwParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            {
                base.Init();
            }
        }
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    this.ReleaseDkwParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
    public partial class CBmDoorParm : CBmDwhEntParm
    {
        /// <summary>
        /// CBmDoorParm derives from CBmDwhEntParm, so this calls the Init reached through
        /// CBmDwhEntParm rather than through CBmEntParm directly.
        /// </summary>
        protected void Init()
        {
            {
                base.Init();
            }
        }
        /// <summary>
        /// Takes a CPmEntParm pointer, unlike CBmGJ_DoorParm below, which takes a CGJ_EntParm
        /// pointer; the two door classes serialize through different pointer types.
        /// </summary>
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // ReleaseDoorParm here and ReleaseGJDoorParm in CBmGJ_DoorParm are different
                    // calls, so each door class has its own release step.
                    this.ReleaseDoorParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
    public partial class CBmGJ_DoorParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            {
                base.Init();
            }
        }
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    this.ReleaseGJDoorParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
    public partial class CBmDotEntParm : CBmEntParm
    {
        protected void Init()
        {
            {
                // Adds no setup of its own; the result is whatever CBmEntParm.Init leaves.
                base.Init();
            }
        }
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The release call is guarded by disposing, but base.Dispose runs in both cases.
                if (disposing)
                {
                    this.ReleaseDotEntParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
    public partial class CBmDotPolyEntParm : CBmEntParm
    {
        protected void Init()
        {
            {
                base.Init();
            }
        }
        /// <summary>
        /// Same pass-through as CBmDotEntParm: the success flag comes entirely from the base
        /// SerializeImp.
        /// </summary>
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            {
                return base.SerializeImp(pParm);
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // ReleaseDotPolyEntParm runs first; the finally block then calls base.Dispose
                    // even if the release throws.
                    this.ReleaseDotPolyEntParm();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
