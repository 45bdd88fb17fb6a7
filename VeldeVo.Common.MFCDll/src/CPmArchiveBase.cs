/*
 * Keeps a byte stream as a singly linked chain of CArchiveNode objects, each owning a natively
 * allocated buffer and a count of bytes in use, plus a cursor made of a current node and an offset
 * into it. AddData creates the root node on first use and appends at the cursor node, and ReadData
 * reads from the cursor node. SeekTo, GetCurPos and IsEnd convert between that node-plus-offset
 * cursor and a flat position by summing node use sizes from the root. Disposing the root disposes
 * each following node in turn, and ReleaseMemo also resets the cursor and node size.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace VeldeVo.Common.MFCDll
{
    public partial class CPmArchiveBase : IDisposable
    {
        public partial class CArchiveNode : IDisposable
        {
            /// <summary>
            /// Native buffer owned by this node; it is released with NativeModule.FreeMemory, never
            /// by the GC.
            /// </summary>
            protected unsafe byte* m_pMem;
            /// <summary>
            /// Bytes of m_pMem that count as data; every length and position calculation in the
            /// archive sums these values.
            /// </summary>
            protected int m_iNodeUse;
            /// <summary>
            /// Next node in the chain; disposing this node also disposes it, so ClearNextStringNode
            /// must be called first to keep the tail alive.
            /// </summary>
            protected CArchiveNode m_pNextArchiveNode;
            protected CPmArchiveBase m_pArchiveBase;
            void ReleaseNode()
            {
                // The next node is disposed before this node's memory is freed, so disposing the
                // root tears down the whole chain from front to back.
                CArchiveNode pNextArchiveNode;
                pNextArchiveNode = this.m_pNextArchiveNode;

                if (pNextArchiveNode != null) (pNextArchiveNode as IDisposable).Dispose();
                unsafe
                {
                    byte* pMem;
                    pMem = this.m_pMem;
                    if (pMem != null)
                        NativeModule.FreeMemory(pMem);
                }
                this.m_iNodeUse = 0;
            }
            public unsafe byte* GetBuffer()
            {
                return this.m_pMem;
            }
            public int GetUseSize()
            {
                return this.m_iNodeUse;
            }
            public void SetUseSize(int iUseSize)
            {
                this.m_iNodeUse = iUseSize;
            }
            public unsafe int Attach(void* pBuffer, int iBufferSize)
            {
                // A node that already has a successor is left untouched and 0 is returned, because
                // swapping its buffer would break the chain's data.
                if (this.m_pNextArchiveNode != null)
                    return 0;
                byte* pMem;
                pMem = this.m_pMem;
                // The old buffer is freed and the caller's buffer is taken over, so the caller
                // must not free pBuffer afterwards; the whole buffer counts as used.
                if (pMem != null)
                    NativeModule.FreeMemory(pMem);
                this.m_pMem = (byte*)pBuffer;
                this.m_iNodeUse = iBufferSize;
                return 1;
            }


            public CArchiveNode GetNextStringNode()
            {
                return m_pNextArchiveNode;
            }

            public void ClearNextStringNode()
            {
                m_pNextArchiveNode = null;
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDispose)

            {
                if (bDispose)
                    ReleaseNode();
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
        
        /// <summary>
        /// Head of the node chain; null means the archive is empty.
        /// </summary>
        CArchiveNode m_pRootNode;
        
        Int32 m_iNodeSize;
        
        /// <summary>
        /// Cursor node and offset used by reads and writes; a null cursor falls back to the root in
        /// AddData and ReadData.
        /// </summary>
        CArchiveNode m_pCurNode;
        
        Int32 m_iCurNodePos;



        public CPmArchiveBase(UInt32 nGrowLen)
        {
            m_pRootNode = null;
            // The unsigned length is cast unchecked, so values above Int32.MaxValue turn negative.
            m_iNodeSize = (Int32)nGrowLen;
            m_pCurNode = null;
            m_iCurNodePos = 0;
        }

        public CPmArchiveBase( )
        {
            this.m_pRootNode = null;
            // 1024 is the same default that ReleaseMemo restores.
            this.m_iNodeSize = 1024;
            this.m_pCurNode = null;
            this.m_iCurNodePos = 0;
        }
        void Destroy()
        {
            this.ReleaseMemo();
        }

        public Int32 GetNodeSize()
        {
            return this.m_iNodeSize;
        }
        public unsafe void Attach(byte** pData, UInt32 nLenth)
        {
            // Existing content is released first, then a single node takes over *pData, and the
            // caller's pointer is nulled because the archive now owns that memory.
            this.ReleaseMemo();
            this.m_iNodeSize = (System.Int32)nLenth;
            CPmArchiveBase.CArchiveNode pTNode = new CPmArchiveBase.CArchiveNode(this, 0);
            this.m_pRootNode = pTNode;
            pTNode.Attach(*pData, (int)nLenth);
            *pData = null;
        }
        public void Detach()
        {
            CPmArchiveBase.CArchiveNode rootNode;
            rootNode = this.m_pRootNode;
            // The root's Detach runs before ReleaseMemo disposes the chain.
            if (rootNode != null)
                rootNode.Detach();
            this.ReleaseMemo();
        }
        public void Release()
        {
            this.ReleaseMemo();
        }
        public unsafe void* GetVoidData()
        {
            return this.GetData();
        }
        public unsafe void GetSafePtrData(ref byte[] pBuffer)
        {
            byte* pszData;
            IntPtr pMem;
            Int32 iLen;
            pszData = this.GetData();
            pMem = new IntPtr (pszData);
            // pBuffer must hold at least GetDataLen() bytes or Marshal.Copy throws; the pointer
            // from GetData is then freed with NativeModule.FreeMemory.
            Marshal.Copy(pMem,pBuffer,0,iLen = this.GetDataLen());
            NativeModule.FreeMemory(pszData);
        }
        public Int32 GetDataLen()
        {
            CPmArchiveBase.CArchiveNode stringNode;
            Int32 iLen;
            stringNode = this.m_pRootNode;
            if (stringNode == null)
                return 0;
            iLen = 0;
            // Sums use sizes over the chain, e.g. nodes using 1024, 1024 and 300 bytes give 2348.
            do
            {
                iLen = stringNode.GetUseSize() + iLen;
                stringNode = stringNode.GetNextStringNode();
            }
            while (stringNode != null);
            return iLen;
        }

        public void SeekToStart()
        {
            this.m_pCurNode = this.m_pRootNode;
            this.m_iCurNodePos = 0;
        }
        public void SeekTo(CPmArchiveBase.CArchiveNode pCurNode, uint nPos)
        {
            this.m_pCurNode = pCurNode;
            this.m_iCurNodePos = (int)nPos;
        }
        public void SeekTo(uint nPos)
        {
            CPmArchiveBase.CArchiveNode pCurTNode;
            Int32 iNodeSize;
            CPmArchiveBase.CArchiveNode rootNode;
            CArchiveNode pTmpTNode;
            rootNode = this.m_pRootNode;
            if (rootNode != null)
            {
                pTmpTNode = rootNode;
                iNodeSize = pTmpTNode.GetUseSize();
                // A position equal to a node's use size moves on to the start of the next node,
                // e.g. with sizes 100 and 50, nPos 100 lands at the second node, offset 0, and
                // nPos 120 at offset 20.
                if ((int)nPos >= iNodeSize)
                {
                    do
                    {
                        nPos -= (uint)iNodeSize;
                        pCurTNode = pTmpTNode.GetNextStringNode();
                        if (pCurTNode == null)
                        {
                            // Past the end the cursor is clamped to the end of the last node, e.g.
                            // sizes 100 and 50 with nPos 200 leave it at the second node, offset
                            // 50.
                            m_pCurNode = pTmpTNode;
                            m_iCurNodePos = iNodeSize;
                            return;
                        }
                        pTmpTNode = pCurTNode;
                        iNodeSize = pCurTNode.GetUseSize();
                    }
                    while ((int)nPos >= iNodeSize);
                }
                this.m_pCurNode = pTmpTNode;
                this.m_iCurNodePos = (int)nPos;
            }
        }
        public int GetCurPos()
        {
            CPmArchiveBase.CArchiveNode pLoopNode;
            Int32 iPos, iNodeSize;
            CPmArchiveBase.CArchiveNode rootNode;
            rootNode = this.m_pRootNode;
            if (rootNode == null)
                return 0;
            iPos = 0;
            pLoopNode = rootNode;
            iNodeSize = pLoopNode.GetUseSize();
            // Adds the use sizes of all nodes before the cursor node, e.g. cursor at the second
            // node offset 20 after a 100-byte node gives 120.
            if (pLoopNode != this.m_pCurNode)
            {
                do
                {
                    iPos = iNodeSize + iPos;
                    pLoopNode = pLoopNode.GetNextStringNode();
                    // A cursor node that is not found in the chain, including a null cursor,
                    // yields 0.
                    if (pLoopNode == null)
                        return 0;
                    iNodeSize = pLoopNode.GetUseSize();
                }
                while (pLoopNode != this.m_pCurNode);
            }
            return this.m_iCurNodePos + iPos;
        }
        public void SeekStep(uint nPos)
        {
            CPmArchiveBase.CArchiveNode rootNode;
            rootNode = this.m_pRootNode;
            // Does nothing on an empty archive; otherwise the step is handled by the root node.
            if (rootNode != null)
                rootNode.NodeSeekStep(nPos);
        }
        public int IsEnd()
        {
            CPmArchiveBase.CArchiveNode curNode;
            int iRet;
            curNode = this.m_pCurNode;
            if (curNode == null)
                return 0;
            // Only the last node can be at the end, and only when the offset equals its use size.
            if (curNode.GetNextStringNode() != null)
                return 0;
            iRet = 1;
            if (this.m_iCurNodePos != this.m_pCurNode.GetUseSize())
                iRet = 0;
            return iRet;
        }
        /// <summary>
        /// The returned node and offset can be handed back to SeekTo(CArchiveNode, uint) to restore
        /// the cursor.
        /// </summary>
        public unsafe void GetSeekPos(ref CArchiveNode pCurNode, UInt32* nPos)
        {
            CPmArchiveBase.CArchiveNode curNode;
            uint iCurNodePos;
            curNode = this.m_pCurNode;
            iCurNodePos = (uint)this.m_iCurNodePos;
            pCurNode = curNode;
            *nPos = iCurNodePos;
        }
        public virtual unsafe void AddData(void* pData, uint len)
        {
            // The root is created on the first write, and the cursor starts at its offset 0.
            if (m_pRootNode == null)
            {
                m_pRootNode = new CArchiveNode(this, 1);
            }
            if (m_pCurNode == null)
            {
                m_pCurNode = m_pRootNode;
                m_iCurNodePos = 0;

            }
            m_pCurNode.AppendBuffer(pData, (int)len);
        }

        public virtual void AddData(byte[] pData, int len)
        {

            // The bytes are staged in HGlobal memory for the pointer overload; len must not exceed
            // pData.Length.
            IntPtr p = Marshal.AllocHGlobal(len);
            unsafe
            {
                Marshal.Copy((Byte[])pData, 0, p, len);
                AddData(p.ToPointer(), (uint)len);
            }

            Marshal.FreeHGlobal(p);
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool ReadData(void* pData, uint len)
        {
            CPmArchiveBase.CArchiveNode rootNode;
            rootNode = this.m_pRootNode;
            // Returns false on an empty archive without touching the cursor.
            if (rootNode == null)
                return false;
            if (this.m_pCurNode == null)
                this.m_pCurNode = rootNode;
            return  this.m_pCurNode.ReadData(pData, len);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool ReadData(byte[] pData, uint len)
        {
            // pData is only filled when the pointer read succeeds; as with the pointer read, false
            // tells the caller that nothing was read.
            IntPtr p = Marshal.AllocHGlobal((int)len);
            bool bRead = ReadData(p.ToPointer(), len);
            if (bRead)
                Marshal.Copy(p, pData, 0, (int)len);
            Marshal.FreeHGlobal(p);
            return bRead;
        }

        public CPmArchiveBase.CArchiveNode GetArchiveRootNode()
        {
            return m_pRootNode;
        }

        private void ReleaseMemo()
        {
            CPmArchiveBase.CArchiveNode rootNode;
            rootNode = this.m_pRootNode;
            if (rootNode != null)
            {
                // Disposing the root releases every node through ReleaseNode's chain walk.
                rootNode.Dispose();
                this.m_pRootNode = null;
            }
            this.m_pCurNode = null;
            this.m_iCurNodePos = 0;
            // The node size returns to the 1024 default, so a length set by Attach does not
            // outlive Release or Detach.
            this.m_iNodeSize = 1024;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDispose)
        {
            // Only the explicit Dispose path releases the nodes.
            if (bDispose)
                ReleaseMemo();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

    }


}
