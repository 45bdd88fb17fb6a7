/*
 * Adds no fields of its own to CBmEntParm: Init and SerializeImp only run the base steps, and
 * Dispose runs this type's DestroyImp before handing over to the base cleanup.
 */
namespace VeldeVo.Common.BmCalParm
{
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class CBmAnLiangParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            // A false result from the base is passed on, and true comes back only when the base
            // write succeeded.
            if (!base.SerializeImp(pParm))
            {
                return false;
            }
            return true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The finally makes base.Dispose(true) run even when DestroyImp throws.
                try
                {
                    this.DestroyImp();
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
