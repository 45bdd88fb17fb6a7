/*
 * Subclass of CBmGJ_EntParm that forwards Init and SerializeImp unchanged and disposes in two
 * steps, Destroy first and then base disposal.
 */
using VeldeVo.Common.CADBase;
using VeldeVo.Common.MGDS;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Xml.XPath;

namespace VeldeVo.Common.BmCalParm {
    public partial class CBmGJ_PDParm : CBmGJ_EntParm {

        protected void Init() {
            base.Init();
        }

        protected override Boolean SerializeImp(ref CGJ_EntParm pParm) {
            return base.SerializeImp(ref pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing) {
            // On explicit disposal the finally keeps base.Dispose(true) running if Destroy throws;
            // calls with disposing false, as from a finalizer, reach only the base.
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
