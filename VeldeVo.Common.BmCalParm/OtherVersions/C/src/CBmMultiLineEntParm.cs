/*
 * Derives from CBmEntParm; Init and SerializeImp, which takes a CPmEntParm by ref, defer to the
 * base, and Dispose runs Destroy before base disposal.
 */
using VeldeVo.Common.CADBase;
using VeldeVo.Common.MGDS;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Xml.XPath;

namespace VeldeVo.Common.BmCalParm {
    public partial class CBmMultiLineEntParm : CBmEntParm {

        protected void Init() {
            base.Init();
        }

        protected override Boolean SerializeImp(ref CPmEntParm pParm) {
            return base.SerializeImp(ref pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing) {
            // The finally makes base.Dispose(true) run even if Destroy throws; with disposing
            // false Destroy is skipped entirely.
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
