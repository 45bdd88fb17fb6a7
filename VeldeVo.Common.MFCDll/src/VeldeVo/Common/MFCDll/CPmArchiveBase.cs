/*
 * Keeps an in-memory archive as a singly linked chain of CArchiveNode buffers, starting at a root
 * node. A cursor (current node plus offset) is shared by reads, writes and seeks. AddData creates
 * the root on first use and appends through the current node; ReadData reads from the current
 * node, starting at the root when no cursor is set. Lengths and positions are found by walking the
 * chain and adding each node's used size. ReleaseMemo disposes the chain and resets the cursor and
 * node size; Attach, Detach, Release and Dispose all end in it.
 */
using System;
using System.Runtime.InteropServices;

using VeldeVo.General.MFCDll;

namespace VeldeVo.Common.MFCDll
{
    public partial class CPmArchiveBase : IDisposable
    {
        /// <summary>
        /// Head of the node chain. It is null until AddData or Attach creates it, and null again
        /// after ReleaseMemo.
        /// </summary>
        private CArchiveNode m_pRootNode;
        /// <summary>
        /// Node memory size. It is set by the constructors or by Attach, and ReleaseMemo puts it
        /// back to 1 MB.
        /// </summary>
        private int m_iNodeSize;
        /// <summary>
        /// Cursor node. When it is null, ReadData and AddData start at the root.
        /// </summary>
        private CArchiveNode m_pCurNode;
        /// <summary>
        /// Byte offset of the cursor inside m_pCurNode.
        /// </summary>
        private int m_iCurNodePos;

        #region !构造函数
        //设置文件节点内存大小
        public CPmArchiveBase(uint nGrowLen)
        {
            m_pRootNode = null;
            m_iNodeSize = (int)nGrowLen;
            m_pCurNode = null;
            m_iCurNodePos = 0;
        }
        //默认1M
        public CPmArchiveBase()
        {
            m_pRootNode = null;
            // 1024 * 1024 = 1,048,576 bytes.
            m_iNodeSize = 1024 * 1024;
            m_pCurNode = null;
            m_iCurNodePos = 0;
        }

        private void ReleaseMemo1()
        {
            ReleaseMemo();
        }
        //获得文件节点内存大小
        public int GetNodeSize()
        {
            return m_iNodeSize;
        }

        #region !方法
        //附着内存数据
        public unsafe void Attach(byte** pData, uint nLenth)
        {
            // Any existing chain is disposed first, so data held before Attach is lost.
            ReleaseMemo();

            m_iNodeSize = (int)nLenth;

            m_pRootNode = new CArchiveNode(this, 0);

            // Reads the 64-bit address stored at *pData and hands it, with its length, to the new
            // root node. The caller's pointer is then zeroed, so the caller no longer holds the
            // buffer.
            m_pRootNode.Attach(*((long*)pData), (int)nLenth);

            *((long*)pData) = 0;
        }

        //分离内存数据
        public void Detach()
        {
            CPmArchiveBase.CArchiveNode pArchiveNode = this.m_pRootNode;

            if (pArchiveNode != null)
            {
                // The root node's Detach runs before ReleaseMemo disposes the chain.
                pArchiveNode.Detach();
            }

            ReleaseMemo();

        }

        //释放内存数据
        public void Release()
        {
            ReleaseMemo();
        }

        //获得所有节点的内存指针
        public unsafe void* GetVoidData()
        {
            return (void*)(this.GetData());
        }

        //获得文件大小
        public int GetDataLen()
        {
            // Adds the used sizes of all nodes. For example, nodes using 1024 and 300 bytes give
            // 1324. An empty archive gives 0.
            int nSize = 0;

            CArchiveNode pArchiveNode = this.m_pRootNode;

            if (null == pArchiveNode)
            {
                return 0;
            }

            do
            {
                nSize += pArchiveNode.GetUseSize();

                pArchiveNode = pArchiveNode.GetNextStringNode();

            }
            while (null != pArchiveNode);

            return nSize;
        }

        //跳到文件开头
        public void SeekToStart()
        {
            // With no root, the cursor becomes null, and the next read or write then starts at the
            // root.
            m_pCurNode = m_pRootNode;

            m_iCurNodePos = 0;
        }

        //跳到指定位置
        public void SeekTo(CArchiveNode pCurNode, uint nPos)
        {
            m_pCurNode = pCurNode;

            m_iCurNodePos = (int)nPos;
        }
        
        //跳到指定位置
        public void SeekTo(uint nPos)
        {
            // Walks the chain, subtracting each node's used size until the rest fits in one node.
            // For nodes using 100 and 50 bytes, nPos 120 lands in the second node at offset 20,
            // while 150 or 200 clamps to offset 50 of the last node. On an empty archive the
            // cursor is left unchanged.
            CArchiveNode pOldNode, pNewNode;

			CArchiveNode pArchiveNode = this.m_pRootNode;
                        
            if (null != pArchiveNode)
            {
                pOldNode = pArchiveNode;

                int nLen = pOldNode.GetUseSize();

                // An offset equal to a node's used size belongs to the next node, if there is one.
                if(nPos >= (uint)nLen)
                {

                    do
                    {
                        nPos -= (uint)nLen;

                        pNewNode = pOldNode.GetNextStringNode();
                        if (null == pNewNode)
                        {
                            //文件尾
                            m_pCurNode = pOldNode;
                            // A position past the data is clamped to the end of the last node.
                            m_iCurNodePos = nLen;
                            return;
                        }

                        pOldNode = pNewNode;

                        nLen = pNewNode.GetUseSize();

                    }while(nPos >= (uint)nLen);

                }

                m_pCurNode = pOldNode;
                m_iCurNodePos = (int)nPos;

            }
        }
        
        //获取当前文件长度
        public long GetCurPos()
        {
            // Adds the used sizes of the nodes before the cursor node to the cursor offset. For
            // example, a cursor at offset 20 of the second node, after a first node using 100
            // bytes, gives 120.
            CArchiveNode pArchiveNode = this.m_pRootNode;

            if (null == pArchiveNode)
            {
                return 0;
            }

            int nPos = 0;
            CArchiveNode pOldNode = pArchiveNode;
            int nLen = pOldNode.GetUseSize();

            if (pOldNode != m_pCurNode)
            {
                do
                {
                    nPos += nLen;

                    pOldNode = pOldNode.GetNextStringNode();
                    if (null == pOldNode)
                    {
                        // The cursor node is not in the chain (for example, it is null or was
                        // passed to SeekTo from elsewhere), so 0 is returned.
                        return 0;
                    }

                    nLen = pOldNode.GetUseSize();
                }
                while (pOldNode != m_pCurNode);

            }

            return m_iCurNodePos + nPos;
        }

        //跳动指定长度
        public void SeekStep(uint nPos)
        {
            CArchiveNode pArchiveNode = this.m_pRootNode;
            if(null != pArchiveNode)
            {
                // The step is handed to the root node's NodeSeekStep, not to the cursor node. On
                // an empty archive nothing happens.
                pArchiveNode.NodeSeekStep(nPos);
            }

        }

        //是否到文件尾
        public int IsEnd()
        {
            // Returns 1 only when the cursor is on the last node at exactly that node's used size.
            // A null cursor counts as not at the end.
            CArchiveNode pArchiveNode = this.m_pCurNode;

            if (null == pArchiveNode)
            {
                return 0;
            }

            if (null != pArchiveNode.GetNextStringNode())
                return 0;
            else
            {
                if (m_iCurNodePos == m_pCurNode.GetUseSize())
                    return 1;
                else
                    return 0;
            }


        }
        
        //获取当前文件内存节点指针，和当前文件游标指针
        public unsafe void GetSeekPos(ref CArchiveNode pCurNode, uint* nPos)
        {
            // Together with SeekTo(CArchiveNode, uint), this saves and restores the cursor without
            // walking the chain.
            pCurNode = m_pCurNode;
            *nPos = (uint)m_iCurNodePos;

        }

        //添加数据
        public virtual unsafe void AddData(void* pData, uint len)
        {
            if (null == m_pRootNode)
            {
                // The first write creates the root node.
                m_pRootNode = new CArchiveNode(this, 1);
            }

            if (null == m_pCurNode)
            {
                m_pCurNode = m_pRootNode;
                m_iCurNodePos = 0;
            }

            // The write goes through the cursor node. The uint length is cast to int.
            m_pCurNode.AppendBuffer(pData, (int)len);

        }

        //添加数据
        public virtual unsafe void AddData(IntPtr pData, int len)
        {
            AddData(pData.ToPointer(), (uint)len);
        }

        //添加数据
        public virtual unsafe void AddData(byte[] pData, int len)
        {
            // Copies the first len bytes into a temporary unmanaged block, appends from it, then
            // frees it. len must not exceed the array length, or Marshal.Copy throws.
            IntPtr t = Marshal.AllocHGlobal(len);
            IntPtr ip = t;
            Marshal.Copy(pData, 0, t, len);
            AddData(ip.ToPointer(), (uint)len);
            Marshal.FreeHGlobal(ip);
        }

        //获取数据
        public virtual unsafe bool ReadData(void* pData, uint len)
        {
            // An empty archive reads nothing and returns false. The success or failure otherwise
            // comes from the cursor node's ReadData.
            CArchiveNode pArchiveNode = this.m_pRootNode;

            if (null == pArchiveNode)
            {
                return false;
            }

            if (null == m_pCurNode)
            {
                m_pCurNode = pArchiveNode;
            }

            return m_pCurNode.ReadData(pData, len);

        }

        //获取数据
        public virtual unsafe bool ReadData(byte[] pData, uint len)
        {
            // pData is only filled when the raw read succeeds; as with the pointer read, false
            // tells the caller that nothing was read.
            IntPtr p = Marshal.AllocHGlobal((int)len);
            bool bRead = ReadData(p.ToPointer(), len);
            if (bRead)
                Marshal.Copy(p, pData, 0, (int)len);
            // The temporary block is freed whether or not the read succeeded.
            Marshal.FreeHGlobal(p);
            return bRead;
        }

        //获取根节点
        public CArchiveNode GetArchiveRootNode()
        {
            return m_pRootNode;
        }
        #endregion


        #endregion

        #region ! 构造函数/析构函数使用的输入函数

        /// <summary>
        /// Disposes the chain through its root, then resets the cursor and the node size. The size
        /// returns to 1 MB even if the constructor was given another value.
        /// </summary>
        private void ReleaseMemo()
        {
            CArchiveNode pArchiveNode = this.m_pRootNode;

            if (pArchiveNode != null)
            {
                pArchiveNode.Dispose();

                m_pRootNode = null;
            }

            m_pCurNode = null;
            m_iCurNodePos = 0;
            m_iNodeSize = 1024 * 1024;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseMemo();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

#region !class/struct declaration
        public partial class CArchiveNode : IDisposable
        {
            /// <summary>
            /// Raw buffer of this node, returned as-is by GetBuffer.
            /// </summary>
            protected unsafe byte* m_pMem;
            /// <summary>
            /// Bytes used in this node. GetDataLen, SeekTo, GetCurPos and IsEnd all sum or compare
            /// this value.
            /// </summary>
            protected int m_iNodeUse;
            /// <summary>
            /// Next node in the chain, or null for the last node.
            /// </summary>
            protected CArchiveNode m_pNextArchiveNode;
            protected CPmArchiveBase m_pArchiveBase;

	        public unsafe byte* GetBuffer()
            {
                return this.m_pMem;
            }

            public int GetUseSize()
            {
                return this.m_iNodeUse;
            }

            /// <summary>
            /// Changes how many bytes this node contributes to lengths and seek positions.
            /// </summary>
            public void SetUseSize(int iUseSize)
            {
                this.m_iNodeUse = iUseSize;
            }

            public CArchiveNode GetNextStringNode()
            {
                return this.m_pNextArchiveNode;
            }

            /// <summary>
            /// Cuts the chain after this node, so the nodes that follow are no longer reached from
            /// the root.
            /// </summary>
            public void ClearNextStringNode()
            {
                this.m_pNextArchiveNode = null;
            }

            #region ! 手动添加的函数



            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // get rid of managed resources
                    this.Dispose1();
                }
                else
                {
                    // get rid of unmanaged resources
                }
            }
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion



        }
#endregion



    }
}
