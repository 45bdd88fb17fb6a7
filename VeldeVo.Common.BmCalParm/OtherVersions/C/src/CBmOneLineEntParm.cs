/*
 * Derives from CBmEntParm and passes initialisation and CPmEntParm serialization straight through,
 * adding only a Destroy step ahead of base disposal.
 */
using VeldeVo.Common.CADBase;
using VeldeVo.Common.MGDS;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Xml.XPath;

namespace VeldeVo.Common.BmCalParm {
    public partial class CBmOneLineEntParm : CBmEntParm {

        protected void Init() {
            base.Init();
        }

        /// <summary>
        /// pParm is passed on by ref, so whatever the base assigns to it, and whatever it returns,
        /// reach the caller unchanged.
        /// </summary>
        protected override Boolean SerializeImp(ref CPmEntParm pParm) {
            return base.SerializeImp(ref pParm);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing) {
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
