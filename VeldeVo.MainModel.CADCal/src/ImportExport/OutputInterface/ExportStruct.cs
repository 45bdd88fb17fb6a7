/*
 * Holds plain export records plus a few more display entity wrappers. CEntityStruct carries one
 * component's floor, type and id numbers, its name and handle, raw parameter bytes and an optional
 * display buffer. CShellStruct and CRefInstanceStruct build on CShowEntStruct, adding typed access
 * and tagging.
 */
using System;
using System.Runtime.CompilerServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.ImportExport.OutputInterface
{
    public class CEntityStruct
    {

       public int _floorID;

       public int _comtype;          // 构件类型
       public int _comid;            // 构件ID

       public string _name; //构件名称

       public string _handle; //构件物理句柄

       public byte[] _paramBuffer;  //参数数据缓冲区
       /// <summary>
       /// Kept separately from _paramBuffer: the constructor sets it to 0 and leaves the array
       /// null, so the two agree only when callers update both.
       /// </summary>
       public int _paramBufferLength;

       public CShowEntBuffer _show3dBuffer;  //体素数据

       public CEntityStruct()
        {
            _floorID = 0;
            _comtype = 0;
            _comid = 0;
            _paramBufferLength = 0;
            this._show3dBuffer = null;
        }
    }


    public partial class CShellStruct : CShowEntStruct
    {
        public unsafe void setTag(int iTag)
        {
            Module1.SetShowEntTag(GetImp(), iTag);
        }

        public unsafe HCShellStruct* GetShell()
        {
            return (HCShellStruct *)GetImp();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }


    public partial class CPBimExportOpr : IDisposable
        {
            /// <summary>
            /// Freed through ReleaseTimingArray() only when Dispose is called explicitly.
            /// </summary>
            protected unsafe TimingArray* m_pTimingArr;

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    ReleaseTimingArray();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        };

    public partial class CRefInstanceStruct : CShowEntStruct
    {
        /// <summary>
        /// Both branches defer to the base class with the same flag.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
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
