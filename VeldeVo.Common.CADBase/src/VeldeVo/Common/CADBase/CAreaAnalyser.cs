/*
 * Wraps a native area-analysis object that is reached only through the pointer m_pImp. The
 * constructor allocates that object and initializes it through Module1, and each public method
 * then passes the pointer to a matching Module1 function. The constructor must therefore succeed
 * before any method is called.
 */
using System;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.CADBase
{
    /// <summary>
    /// 分离共用边组合成复杂封闭边界
    /// 使用模式：
    /// 1.创建CAreaAnalyser实例；
    /// 2.CreateSplitArea；
    /// 3.使用CAreaAnalyser.xx获取最终分析结果
    /// </summary>
    public class CAreaAnalyser
    {
        private unsafe CAreaAnalyseOpr* m_pImp;
        public unsafe CAreaAnalyser()
        {
            var ptr = (CAreaAnalyseOpr*)Module1.@new(16ul);
            try
            {
                // If allocation returned null, initialization is skipped and m_pImp stays null.
                m_pImp = (ptr == null ? null : Module1.InitAreaAnalyseOpr(ptr));
            }
            catch
            {
                // Frees the 16-byte block with the size used to allocate it, then rethrows so that
                // construction fails.
                Module1.delete((void*)ptr, 16ul);
                throw;
            }
        }


        /// <summary>
        /// 判断得到des相对src区域（一个分隔边界的两个岛）的位置关系
        /// </summary>
        public unsafe int GetAreaRelation(CPolyline des, CPolyline src)
        {
            // Passes the native pointers of both polylines and returns the native int result
            // unchanged.
            return Module1.GetAreaRelationImp(m_pImp, des.m_pImp, src.m_pImp);
        }
        /// <summary>
        /// 设置自适应方式，开启时，将边界等距偏移后与边界线段求交，求得分离的边界层
        /// 关闭时（缺省）：在建筑有误差的情况下，建立精确的边界层可能建立的不对，但表现比较稳定；
        /// 开启时：建筑比较繁复或离散性高的maze，生成的边界层可能不是最裂的，但可以达到“超精度”的建立边界层，但误差较大时，可能会出现“敏感”的求交现象！！
        /// </summary>
        public unsafe void SetSelfSuitOfSplit([MarshalAs(UnmanagedType.U1)] bool bSelfSuit, double suitTol)
        {
            // Converts the flag to a byte, true to 1 and false to 0, for the native call.
            Module1.SetSelfSuitOfSplitImp(m_pImp, Convert.ToByte(bSelfSuit), suitTol);
        }


    }

}
