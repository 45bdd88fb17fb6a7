/*
 * Keeps two lists of equipment legend rows, an outer one and an inner one, and deletes a row both
 * from the matching managed list and from the native export layer through CSELib, keyed by the
 * row's UUID. EquipTable is one serializable row holding type codes, family names, a bounding box
 * and the handles of its sample entities, with its preview image fields left out of serialization.
 * NetEquipPosData adds placement (mirror, scale, rotation, extents, size) to the shared equipment
 * base, and NetOneEquipDatas groups such placements under one UUID.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using VeldeVo.Common.RevitClass.CADUtils;
using VeldeVo.MainModel.CADCal;

namespace VeldeVo.MepProject.CADCal
{
    [Serializable]
    public class TransMultiEquip
    {
        /// <summary>
        /// Left out of serialization, so m_FileRang comes back as null after loading, while both
        /// lists are serialized.
        /// </summary>
        [NonSerialized]
        private FileRange m_FileRang;
        /// <summary>
        /// Both lists start null, and the properties hand out these same list objects, so callers
        /// edit them in place.
        /// </summary>
        List<EquipTable> m_EquipList;
        List<EquipTable> m_InnerEquipList;

        /// <summary> 构造函数 </summary>
        public TransMultiEquip()
        {
        }

        /// <summary> 删除设备数据 </summary>
        public unsafe bool Delete(EquipTable pData, bool isInner)
        {
            if (pData == null)
                return false;

            // isInner picks which list is edited and is also passed to the native delete, so it
            // must match the list the row came from.
            if (isInner)
            {
                if (m_InnerEquipList != null)
                {
                    // List.Remove compares by reference here, because EquipTable does not override
                    // Equals, and removes only the first occurrence; if the row is not in the
                    // list, nothing changes.
                    m_InnerEquipList.Remove(pData);
                }
            }
            else
            {
                if (m_EquipList != null)
                {
                    m_EquipList.Remove(pData);
                }
            }
            // The native delete runs even when the managed list was null or did not hold pData, so
            // the return value reports only the native result.
            return CSELib.CExportTrans_DeleteEquipData(CSELib.GetTrans(), pData.UUID, isInner);
        }

        /// <summary> 外部设备列表 </summary>
        public List<EquipTable> EquipTableList
        {
            get { return m_EquipList; }
            set { m_EquipList = value; }
        }
        
        /// <summary> 内部设备列表 </summary>
        public List<EquipTable> InnerEquipList
        {
            get { return m_InnerEquipList; }
            set { m_InnerEquipList = value; }
        }
    }

    /// <summary>单个设备数据，用来描述单个要UPDATE的图元数据。</summary>
    [Serializable]
    public class EquipTable
    {
        /// <summary>
        /// Delete passes this value to the native layer; it is 0 after construction.
        /// </summary>
        public int UUID;

        /// <summary> 
        /// 用于生成设备实例的构造
        /// 0：MEP其他图例；
        /// 1：消防系统.喷头；
        /// 2：消防系统.阀门；
        /// 3：消防系统.喷头.组合件；
        /// 4：消防系统.管道.组合件；
        /// 5：消防系统.立管；
        /// 6：消防系统.水平管；
        /// 7：消防设备.水泵；
        /// 8：消防系统.自动报警设备.烟感；
        /// 9：消防系统.自动报警设备.消火栓报警按钮；
        /// 10：消防系统.自动报警设备.温感；
        /// 11：消防系统.自动报警设备.报警器；
        /// 12：消防系统.自动报警设备.电梯迫降；
        /// 13：消防系统.自动报警设备.走道疏散；
        /// 14：消防系统.报警阀.湿式报警阀；
        /// 15：消防系统.报警阀.湿式报警阀.作用；
        /// 16：消防系统.报警阀.湿式报警阀.作用.带过滤器；
        /// 17：消防系统.报警阀.湿式报警阀.带水力警铃；
        /// 18：消防系统.报警阀.湿式报警阀.带水流指示器；
        /// 19：消防系统.报警阀.电动；
        /// 20：消防系统.报警阀.湿式报警阀.作用.带粉末灭火；
        /// 21：消防系统.报警阀.干式报警阀；
        /// 22：消防系统.报警阀.干式报警阀.作用.带过滤器；
        /// 23：消防系统.报警阀.雨淋报警阀；
        /// 24：消防系统.报警阀.雨淋报警阀.作用.带过滤器；
        /// 25：消防系统.报警阀.预作用报警阀组；
        /// 26：消防系统.报警阀.预作用报警阀组.作用.带过滤器；
        /// 27：消防系统.报警阀.预作用报警阀组.雨淋；
        /// 28：消防系统.报警阀.预作用报警阀组.雨淋.带过滤器；
        /// 29：消防设备.稳压泵；
        /// 30：消防系统.防火卷帘；
        /// 31：消防系统.自动报警设备.卷帘门；
        /// 32：消防系统.自动报警设备.风机；
        /// 33：智能化*安防*；
        /// 34：空调系统.喷水室；
        /// </summary>
        public int EquipType;

        /// <summary> 图例主类型
        ///  消火栓 = 0,
        ///  烟感火栓按钮 = 1,
        ///  测试设备 = 2,
        ///  温感 = 3,
        ///  喷淋设备 = 4,
        ///  电梯迫降 = 5
        /// </summary>
        public int EquipMainType;

        public bool IsUsed;
        /// <summary>
        /// These fields are marked NonSerialized, so they are not written out and must be set again
        /// after loading, including the 100 by 30 size that the constructor gives.
        /// </summary>
        [NonSerialized]
        public bool IsOnlyBlock;
        [NonSerialized]
        public int WmfWidth;
        [NonSerialized]
        public int WmfHeight;
        [NonSerialized]
        public string WmfFile;
        public string EquipName;
        public string EquipModel;
        public string EquipUnit;
        public string StrHeight;
        public string Note;
        public string FamilyName;
        public string FamilySymbolName;
        public int FamilyElementId;
        /// <summary>
        /// Starts false, with the four extent values at 0.
        /// </summary>
        public bool IsValidExtents;
        public double MinX;
        public double MinY;
        public double MaxX;
        public double MaxY;
        /// <summary> 对应图例在的Dwg文件的文件名，没有设为Null </summary>
        public string DwgFileName;
        /// <summary> 实体句柄序列，多个句柄用分号隔开 </summary>
        public string SampleHandles;

        /// <summary> 构造函数 </summary>
        public EquipTable()
        {
            UUID = 0;
            EquipType = 0;
            EquipMainType = 0;
            IsUsed = false;
            IsOnlyBlock = false;
            WmfWidth = 100;
            WmfHeight = 30;
            FamilyElementId = 0;
            IsValidExtents = false;
            MinX = 0;
            MinY = 0;
            MaxX = 0;
            MaxY = 0;
        }
    }

    /// <summary>
    /// Declares no constructor, so the base constructor zeroes the id, type, position and height,
    /// and the added fields keep their defaults of false and 0.
    /// </summary>
    public class NetEquipPosData : NetEquipDataBase
    {
        
        public bool IsMirrorXAxis;
        public double Scale;
        public double Rotate;
        public double MinX;
        public double MinY;
        public double MaxX;
        public double MaxY;
        public double Width;
        public double Length;
        /// <summary>附属物图元的ElementId</summary>
        public int AttachedElementId;           // 附属物ID
    }

    /// <summary> 用来描述一批设备 </summary>
    public class NetOneEquipDatas
    {
        /// <summary>UUID，用于把设备的相对坐标值转换成实际坐标值</summary>
        public int UUID;
        /// <summary>一批设备数据</summary>
        public List<NetEquipPosData> OneEquipDatas;
    }
}
