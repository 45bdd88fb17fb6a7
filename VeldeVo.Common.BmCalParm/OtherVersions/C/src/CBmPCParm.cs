/*
 * Derives from CBmDwhEntParm; Init and SerializeImp, working on a CPmEntParm, defer to that base,
 * and Dispose adds a Destroy step before base disposal.
 */
using VeldeVo.Common.CADBase;
using VeldeVo.Common.MGDS;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Xml.XPath;

namespace VeldeVo.Common.BmCalParm {
    public partial class CBmPCParm : CBmDwhEntParm {

        protected void Init() {
            base.Init();
        }

        protected override Boolean SerializeImp(ref CPmEntParm pParm) {
            return base.SerializeImp(ref pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing) {
            // Destroy runs only when disposing is true; the finally still calls base.Dispose(true)
            // if Destroy throws, while the false path goes straight to the base.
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
