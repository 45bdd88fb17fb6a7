/*
 * Groups display entity wrappers under a name, together with two native pointers typed HEntBuffer
 * and HEntBufArray. The bulk setters push a scale or a material to every wrapper currently in the
 * list. DetachMemory drops all native pointers without freeing them, and Dispose(true) hands the
 * release to ReleaseBuffer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.ImportExport.OutputInterface
{
	public partial class CShowEntBuffer : IDisposable
	{
        private List<CShowEntStruct> m_entStructArray;  //物体集合

        private String m_name;  //二次装修名称

        internal unsafe HEntBufArray* m_imp;
        internal unsafe HEntBuffer* m_buffer;

        /// <summary>
        /// Zeroes both native pointers and then each entity's pointer, so afterwards neither this
        /// object nor its entities refer to native memory; nothing is freed here.
        /// </summary>
        public unsafe void DetachMemory()
        {
            m_buffer = (HEntBuffer *)0;
            m_imp = (HEntBufArray *)0;
            int i;
            for (i = 0; i < m_entStructArray.Count; i++)
            {
                m_entStructArray[i].DetachMemory();
            }
        }
        /// <summary>
        /// Returns the live list rather than a copy, so callers that add or remove entries change
        /// this buffer directly.
        /// </summary>
        public List<CShowEntStruct> GetEntStructList()
        {
            return m_entStructArray;
        }
        public bool IsEmpty()
        {
            if (m_entStructArray.Count == 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Only entries present at the time of the call are touched; entities added later keep
        /// their own scale.
        /// </summary>
        public void SetScale(float fScale)
        {
            for (int i = 0; i < m_entStructArray.Count; i++)
            {
                m_entStructArray[i].SetScale(fScale);
            }
        }
        public void SetMaterialOverride(int materialID)
        {
            for (int i = 0; i < m_entStructArray.Count; i++)
            {
                m_entStructArray[i].SetMaterialID(materialID);
            }
        }
        public void SetName(String name)
        {
            m_name = name;
        }

        /**
             * 获取二次装修编码
             *
             * @return string
             */
        public String GetName()
        {
            return m_name;
        }
        public unsafe HEntBufArray* GetImp()
        {
            return m_imp;
        }


        /// <summary>
        /// The ANSI copy of name is freed as soon as SetBufferTag returns, so the pointer handed
        /// over is valid only for the duration of that call.
        /// </summary>
        public unsafe void SetDebugTag(string name)
        {
            IntPtr nameMemory = Marshal.StringToHGlobalAnsi(name);
            sbyte* sbytePtr = (sbyte*)nameMemory.ToPointer();
            Module1.SetBufferTag(this.m_buffer, sbytePtr);
            IntPtr namePointer = new IntPtr((void*)sbytePtr);
            Marshal.FreeHGlobal(namePointer);
        }

        public CShowEntBuffer(string name)
        {
            m_name = name;
            this.Init();
        }

        public CShowEntBuffer()
        {
            this.Init();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseBuffer();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    };
}
