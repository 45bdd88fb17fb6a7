/*
 * Entity parameters derived from CBmEntParm that hold a list of CBmRoofSubParm entries; Init
 * forwards to the base and disposal follows the base pattern.
 */
using System.Collections.Generic;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmRoofParm : CBmEntParm
    {
        /// <summary>
        /// Starts null and nothing here assigns it, so readers must allow for an unset list.
        /// </summary>
        public List<CBmRoofSubParm> ArrSubRoof = null;

        protected void Init()
        {
            base.Init();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally block makes base.Dispose(true) run even if ReleaseManaged throws.
                try
                {
                    ReleaseManaged();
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
}
