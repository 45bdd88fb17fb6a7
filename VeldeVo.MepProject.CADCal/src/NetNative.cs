// Stand-in for the gone drawing-conversion engine (CSELib): keeps equipment tables by UUID; nothing fills them here.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VeldeVo.MepProject.CADCal
{
    /// <summary>
    /// 图纸转换对象：保存从图纸读入的外部、内部设备表（按UUID）
    /// </summary>
    internal class CExportTrans
    {
        internal readonly HashSet<int> EquipIds = new HashSet<int>();
        internal readonly HashSet<int> InnerEquipIds = new HashSet<int>();
    }

    /// <summary>
    /// The module's drawing-conversion calls (the drawing engine itself is not here).
    /// </summary>
    internal static class CSELib
    {
        private static readonly CExportTrans s_trans = new CExportTrans();

        internal static CExportTrans GetTrans()
        {
            return s_trans;
        }

        /// <summary>
        /// True when the conversion held the equipment table and it is now removed.
        /// </summary>
        internal static bool CExportTrans_DeleteEquipData(CExportTrans trans, int uuid, bool isInner)
        {
            return (isInner ? trans.InnerEquipIds : trans.EquipIds).Remove(uuid);
        }
    }

    public partial class NetTeighaEntityUtil
    {
        private unsafe void ReleaseNative()
        {
            if (m_pSelColor != null)
            {
                Marshal.FreeHGlobal((System.IntPtr)m_pSelColor);
                m_pSelColor = null;
            }
        }
    }

    public partial class TransElecSysDiagram
    {
        private unsafe void ReleaseNative()
        {
            if (m_pTrans != null)
            {
                Marshal.FreeHGlobal((System.IntPtr)m_pTrans);
                m_pTrans = null;
            }
        }
    }
}
