/*
 * Defines twelve parameter classes, each a thin layer over one of four parameter base classes, and
 * switches off warning 1591 (missing XML doc comment on a visible member) until the matching
 * restore at the end. None of these class parts adds fields. Each has the same three members. Init
 * forwards to the base Init. SerializeImp hands its native struct pointer to the base serializer
 * and returns the base's verdict. Dispose runs the class's own Dispose_Implement cleanup before
 * the base's, but only when disposing explicitly. Three classes serialize through a CPmEntParm
 * pointer; the other nine use a CGJ_EntParm pointer.
 */
#pragma warning disable 1591

namespace VeldeVo.Common.BmCalParm
{
    
    public partial class CBmPointComParm : CBmEntParm
    {
        
        /// <summary>
        /// Adds no setup of its own, so a fresh CBmPointComParm gets exactly the defaults that
        /// CBmEntParm.Init assigns.
        /// </summary>
        protected void Init()
        {
            base.Init();
        }
        /// <summary>
        /// The return value crosses the native boundary as a single byte (true is 1, false is 0)
        /// instead of the default four-byte Win32 BOOL, matching a one-byte bool on the native
        /// side.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            // Serialization of this class is entirely the base's job: the pointer goes through
            // unchanged and the base's true or false comes back as is, with no extra fields
            // written.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        /// <summary>
        /// On .NET Framework this attribute lets the method's exception handling take part for
        /// corrupted-state exceptions, such as an access violation raised while native memory is
        /// released.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // The true branch is explicit disposal through Dispose(). Only here does the subclass
            // cleanup run, because managed objects it might touch are still alive.
            if ((disposing == true))
            {
                try
                {
                    // Subclass cleanup runs before the base's, so it can still use whatever the
                    // base holds.
                    this.Dispose_Implement();
                }
                finally
                {
                    // Because this sits in finally, the base still releases its resources even if
                    // Dispose_Implement throws; the exception then continues to the caller.
                    base.Dispose(true);
                }
            }
            else
            {
                // The false branch is the finalizer path. It skips Dispose_Implement and lets the
                // base release only what it owns.
                base.Dispose(false);
            }
        }
    }
    
    public partial class CBmGJ_PointComParm : CBmGJ_EntParm
    {
        
        /// <summary>
        /// Same empty setup as CBmPointComParm, but the defaults come from CBmGJ_EntParm.Init
        /// instead of CBmEntParm.Init.
        /// </summary>
        protected void Init()
        {
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Unlike CBmPointComParm, this family writes into a CGJ_EntParm struct. Success
            // depends only on CBmGJ_EntParm.SerializeImp.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    // The cleanup order matches the other classes: this class first, then the base
                    // in finally.
                    this.Dispose_Implement();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
    
    public partial class CBmGJ_PoleCapParm : CBmGJ_EntParm
    {
        
        protected void Init()
        {
            // The pole cap parameters rely entirely on CBmGJ_EntParm for their initial values.
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Returns the base result unchanged. A false from the base reaches the caller as byte
            // 0 through the U1 marshalling.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    this.Dispose_Implement();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalization skips this class's own cleanup and goes straight to the base.
                base.Dispose(false);
            }
        }
    }
    
    public partial class CBmGJ_PoleDerocateParm : CBmGJ_EntParm
    {
        
        protected void Init()
        {
            // Like its siblings on CBmGJ_EntParm, this adds no initialization beyond the base.
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Passes the pointer straight to the base. Nothing specific to this class is written
            // into the struct here.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    this.Dispose_Implement();
                }
                finally
                {
                    // Runs even if Dispose_Implement throws, so the base is never left undisposed
                    // after an explicit Dispose.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
    
    public partial class GjPsgParameter : CBmGJ_EntParm
    {
        
        protected void Init()
        {
            // GjPsgParameter shares the CBmGJ_EntParm setup with no additions.
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // The base's verdict is the whole result.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    this.Dispose_Implement();
                }
                finally
                {
                    // Base disposal is guaranteed by finally, after this class's cleanup has been
                    // attempted.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
    
    public partial class GjQBanParameter : CBmGJ_EntParm
    {
        
        protected void Init()
        {
            // Setup is delegated wholly to CBmGJ_EntParm.Init.
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Forwards to the base serializer and reports its result.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    this.Dispose_Implement();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
    
    public partial class CBmQHoleParm : CBmDwhEntParm
    {
        
        protected void Init()
        {
            // This class derives from CBmDwhEntParm, so its defaults come from that base's Init,
            // not from CBmEntParm directly.
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            // Serializes through a CPmEntParm pointer like CBmPointComParm, but through the
            // CBmDwhEntParm implementation.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    this.Dispose_Implement();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path only CBmDwhEntParm's release logic runs.
                base.Dispose(false);
            }
        }
    }
    
    public partial class CBmGJ_QHoleParm : CBmGJ_DwhParm
    {
        
        protected void Init()
        {
            // The initial values come from CBmGJ_DwhParm.Init.
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Uses the CGJ_EntParm struct but goes through CBmGJ_DwhParm's serializer rather than
            // CBmGJ_EntParm's.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    this.Dispose_Implement();
                }
                finally
                {
                    // The base release happens after this class's cleanup, whether that cleanup
                    // succeeds or throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
    
    public partial class GjQtjjParameter : CBmGJ_EntParm
    {
        
        protected void Init()
        {
            // No initialization beyond CBmGJ_EntParm.
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Returns whatever the base serializer reports.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    this.Dispose_Implement();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
    
    public partial class CBmQuanLiangParm : CBmEntParm
    {
        
        protected void Init()
        {
            // Defaults come from CBmEntParm.Init, as for CBmPointComParm.
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            // One of the three classes that write into a CPmEntParm struct, and it does so purely
            // through the base.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    this.Dispose_Implement();
                }
                finally
                {
                    // The finally block keeps base disposal unconditional on the explicit path.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
    
    public partial class CBmGJ_RailingBoardParm : CBmGJ_EntParm
    {
        
        protected void Init()
        {
            // Railing board parameters add no setup of their own.
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // The result is passed straight through from CBmGJ_EntParm.SerializeImp.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    this.Dispose_Implement();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // During finalization only the base release runs, with no subclass cleanup.
                base.Dispose(false);
            }
        }
    }
    
    public partial class CBmGJ_RailingParm : CBmGJ_EntParm
    {
        
        protected void Init()
        {
            // Setup is wholly inherited from CBmGJ_EntParm.Init.
            base.Init();
        }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Writes nothing beyond what the base puts into the CGJ_EntParm struct. The base's
            // result decides success.
            if (base.SerializeImp(pParm)) return true; else return false;
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ((disposing == true))
            {
                try
                {
                    this.Dispose_Implement();
                }
                finally
                {
                    // As in every class here, base disposal follows the class cleanup and runs
                    // even when that cleanup throws.
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalizer path: this calls only the base Dispose(false).
                base.Dispose(false);
            }
        }
    }
}

#pragma warning restore 1591
