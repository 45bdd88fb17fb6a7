/*
 * Derives from CBmGJ_EntParm and forwards Init and SerializeImp to it; Dispose calls Destroy
 * before handing over to base disposal.
 */
using VeldeVo.Common.CADBase;
using VeldeVo.Common.MGDS;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Xml.XPath;

namespace VeldeVo.Common.BmCalParm {
    public partial class CBmGJ_PCDiffParm : CBmGJ_EntParm {

        protected void Init() {
            base.Init();
        }

        protected override Boolean SerializeImp(ref CGJ_EntParm pParm) {
            return base.SerializeImp(ref pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing) {
            // Only the disposing path calls Destroy; with false just the base runs. The finally
            // ensures base.Dispose(true) happens even when Destroy throws.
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
