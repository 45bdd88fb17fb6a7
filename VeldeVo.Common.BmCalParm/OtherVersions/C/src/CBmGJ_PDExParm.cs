/*
 * Built on CBmGJ_EntParm; initialisation and serialization fall through to the base, while Dispose
 * adds a Destroy step ahead of base disposal.
 */
using VeldeVo.Common.CADBase;
using VeldeVo.Common.MGDS;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Xml.XPath;

namespace VeldeVo.Common.BmCalParm {
    public partial class CBmGJ_PDExParm : CBmGJ_EntParm {

        protected void Init() {
            base.Init();
        }

        protected override Boolean SerializeImp(ref CGJ_EntParm pParm) {
            return base.SerializeImp(ref pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing) {
            // Destroy comes before base.Dispose(true), and the finally guarantees the base call
            // even if Destroy throws; the non-disposing branch never calls Destroy.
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
