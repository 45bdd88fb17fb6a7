using System;
using System.Runtime.InteropServices;

/// <summary>
/// Memory of the archive nodes, points and string buffers; one allocator so that any block can be
/// freed by FreeMemory.
/// </summary>
internal static unsafe class NativeModule
{
    internal static void* AllocMemory(int iSize)
    {
        return Marshal.AllocHGlobal(iSize).ToPointer();
    }

    internal static void FreeMemory(void* p)
    {
        Marshal.FreeHGlobal(new IntPtr(p));
    }
}

namespace VeldeVo.Common.MFCDll
{
    public partial class CPmArchiveBase
    {
        public partial class CArchiveNode
        {
            //iAlloc为0时不分配内存(Attach时由调用者给出)
            public unsafe CArchiveNode(CPmArchiveBase pArchiveBase, int iAlloc)
            {
                this.m_pArchiveBase = pArchiveBase;
                if (iAlloc != 0)
                    this.m_pMem = (byte*)NativeModule.AllocMemory(pArchiveBase.m_iNodeSize);
            }

            //在游标处写入数据，写满一个节点再接下一个节点，游标随之后移
            public unsafe void AppendBuffer(void* pData, int iLen)
            {
                CPmArchiveBase archive = this.m_pArchiveBase;
                CArchiveNode node = this;
                int iPos = archive.m_iCurNodePos;
                byte* pSrc = (byte*)pData;
                while (iLen > 0)
                {
                    if (iPos >= archive.m_iNodeSize)
                    {
                        if (node.m_pNextArchiveNode == null)
                            node.m_pNextArchiveNode = new CArchiveNode(archive, 1);
                        node = node.m_pNextArchiveNode;
                        iPos = 0;
                    }
                    int n = Math.Min(iLen, archive.m_iNodeSize - iPos);
                    Buffer.MemoryCopy(pSrc, node.m_pMem + iPos, n, n);
                    pSrc += n;
                    iPos += n;
                    iLen -= n;
                    if (node.m_iNodeUse < iPos)
                        node.m_iNodeUse = iPos;
                }
                archive.m_pCurNode = node;
                archive.m_iCurNodePos = iPos;
            }

            //从游标处读取数据；剩余数据不足nLen时不读、游标不动，返回false
            public unsafe bool ReadData(void* pData, uint nLen)
            {
                CPmArchiveBase archive = this.m_pArchiveBase;
                long iLeft = this.m_iNodeUse - archive.m_iCurNodePos;
                for (CArchiveNode next = this.m_pNextArchiveNode; next != null && iLeft < nLen; next = next.m_pNextArchiveNode)
                    iLeft += next.m_iNodeUse;
                if (iLeft < nLen)
                    return false;

                CArchiveNode node = this;
                int iPos = archive.m_iCurNodePos;
                byte* pDst = (byte*)pData;
                while (nLen > 0)
                {
                    if (iPos >= node.m_iNodeUse)
                    {
                        node = node.m_pNextArchiveNode;
                        iPos = 0;
                        continue;
                    }
                    int n = (int)Math.Min(nLen, (uint)(node.m_iNodeUse - iPos));
                    Buffer.MemoryCopy(node.m_pMem + iPos, pDst, n, n);
                    pDst += n;
                    iPos += n;
                    nLen -= (uint)n;
                }
                archive.m_pCurNode = node;
                archive.m_iCurNodePos = iPos;
                return true;
            }

            //游标向后跳nStep
            public void NodeSeekStep(uint nStep)
            {
                this.m_pArchiveBase.SeekTo((uint)(this.m_pArchiveBase.GetCurPos() + nStep));
            }

            //内存交还调用者，不再释放
            public unsafe void Detach()
            {
                this.m_pMem = null;
                this.m_iNodeUse = 0;
            }
        }

        //所有节点的数据拷到一块新内存，调用者用NativeModule.FreeMemory释放
        public unsafe byte* GetData()
        {
            byte* pData = (byte*)NativeModule.AllocMemory(this.GetDataLen());
            int iPos = 0;
            for (CArchiveNode node = this.m_pRootNode; node != null; node = node.GetNextStringNode())
            {
                Buffer.MemoryCopy(node.GetBuffer(), pData + iPos, node.GetUseSize(), node.GetUseSize());
                iPos += node.GetUseSize();
            }
            return pData;
        }

        //添加数据
        public virtual unsafe void AddData(IntPtr pData, int len)
        {
            AddData(pData.ToPointer(), (uint)len);
        }

        //添加short/int/float/double/bool等值
        public unsafe void AddData<T>(T data) where T : unmanaged
        {
            AddData(&data, (uint)sizeof(T));
        }

        //按添加的顺序读取值；读到文件尾时返回false，data不变
        public unsafe bool ReadData<T>(ref T data) where T : unmanaged
        {
            fixed (T* p = &data)
            {
                return ReadData(p, (uint)sizeof(T));
            }
        }
    }
}
