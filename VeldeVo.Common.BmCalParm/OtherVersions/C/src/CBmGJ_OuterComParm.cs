/*
 * Derives from CBmGJ_EntParm and passes initialisation and serialization straight to the base,
 * adding only an ordered teardown in Dispose.
 */
using VeldeVo.Common.CADBase;
using VeldeVo.Common.MGDS;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Xml.XPath;

namespace VeldeVo.Common.BmCalParm {
    public partial class CBmGJ_OuterComParm : CBmGJ_EntParm {

        protected void Init() {
            base.Init();
        }

        protected override Boolean SerializeImp(ref CGJ_EntParm pParm) {
            return base.SerializeImp(ref pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing) {
            // Explicit disposal runs Destroy first, and the finally makes base.Dispose(true) run
            // even if Destroy throws; the path with disposing false, as from a finalizer, skips
            // Destroy.
            if (disposing) {
                try {
                    Destroy();
                } finally {
                    base.Dispose(true);
                }
            } else
                base.Dispose(false);
        }
    }
} // End of namespace VeldeVo.Common.BmCalParm
