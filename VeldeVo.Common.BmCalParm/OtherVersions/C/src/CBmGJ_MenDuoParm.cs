using System.Security.Principal;

namespace VeldeVo.Common.BmCalParm
{    
    /// <summary>
    /// class CBmGJ_MenDuoParm 
    /// </summary>  
    public partial class CBmGJ_MenDuoParm : CBmGJ_EntParm
    {     
        protected void Init()
        {         
             base.Init(); 
        }
       #region overloads   
        /// <summary>
        /// Returns exactly the base result. This class adds nothing to what is written into pParm.
        /// </summary>
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            if ( base.SerializeImp( pParm))                
              return true; 
            else
              return false; 
        }     
        #endregion overload                                
        #region Dispose 

        /// <summary>
        /// On the finalizer path (disposing false), Exit_CBmGJ_MenDuoParm is skipped and only the
        /// base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clean up any managed resources. 
                // If disposing equals true, dispose all managed
                // and unmanaged resources.               
                try
                { 
                    // Runs only on explicit disposal. If it throws, the finally block still calls
                    // base.Dispose(true), so the base class is always released.
                    Exit_CBmGJ_MenDuoParm();
             
                }
                finally
                {
                    // Call base class implementation.
                    base.Dispose(true);
                }
            }
            else
            {
                // Call base class implementation.
                base.Dispose(false);
            }
        }
        #endregion Dispose    

    }
}
