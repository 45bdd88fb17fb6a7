/*
 * Holds recognized drawing content as plain data: equipment and legend entries with insertion
 * points, pipe segments whose two ends each name a line, device or linker by Guid, whole water
 * systems that own lists of segments, devices and linkers, and a parameter set for generating a
 * sprinkler system with default heights and diameters. Links between objects are Guids, not
 * references, so a segment or device only resolves against the NetWaterSystemData whose lists hold
 * the matching Guids. GetLinkedPipe, GetEquipData, GetLinkedData and GetLinkedEquipmentElementId
 * resolve them with linear scans over those lists.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common.CADBase;

namespace VeldeVo.MepProject.CADCal
{ 
    /// <summary>单个设备数据基类</summary>
    public class NetEquipDataBase
    {
        /// <summary> 对应CAD中的实体id </summary>
        public int ElementId;
        /// <summary> 图例类型
        /// 0：手动选中的图例
        /// 1:排版试样图例
        /// 2：中心线识别出图例
        /// </summary>
        public int ComType;                                     //<图例类型  0：手动选中的图例；1:排版试样图例；2：中心线识别出图例
        /// <summary> 图例插入的插入点X </summary>
        public double PosX;
        /// <summary> 图例插入的插入点Y </summary>
        public double PosY;
        /// <summary>
        /// The constructor sets Height to 0, while Name and Handles are left null.
        /// </summary>
        public double Height;
        public string Name;
        /// <summary> 获取本类型包含的所有handle </summary>
        public string Handles;

        /// <summary> 构造函数 </summary>
        public NetEquipDataBase()
        {
            ElementId = 0;
            ComType = 0;
            PosX = 0;
            PosY = 0;
            Height = 0;
        }

        /// <summary>
        /// Null by default, and the constructor does not set it.
        /// </summary>
        public CPolyline SecPolyline = null;
    }

    /// <summary> 用来描述识别出来的单个要UPDATE的图元数据。 </summary>
    public class NetEquipData : NetEquipDataBase
    {
        /// <summary> 设备Guid </summary>
        public int Guid;
        /// <summary>
        /// Starts at -1 rather than 0, the same default that NetWaterSystemData gives its own
        /// InputPipePos.
        /// </summary>
        public int InputPipePos;
        /// <summary>
        /// GetLinkedPipe matches these Guids against NetWaterPipeData.Guid. The constructor leaves
        /// the list null, which makes GetLinkedPipe return null, and entries of 0 or below are
        /// skipped there.
        /// </summary>
        public List<Int32> LinkedWaterPipeSegGuidArr;
        public double Radius;

        /// <summary> 构造函数 </summary>
        public NetEquipData()
        {
            Guid = 0;
            InputPipePos = -1;
            Radius = 0;
        }
    }

    // 用于描述水管一端的连接类型和连接guid
    /// <summary> 描述水管一端点的连接类型和连接guid </summary>
    public class NetPipeLinkedData
    {
        /// <summary>
        /// Decides which list GetLinkedData and GetLinkedEquipmentElementId search for LinkedGuid.
        /// The default NPLT_NONE is not NPLT_LINE, so it takes the same branch as a device link.
        /// </summary>
        public NetPipeLinkedType LinkedType;
        public int LinkedGuid;

        /// <summary> 构造函数 </summary>
        public NetPipeLinkedData()
        {
            LinkedType = NetPipeLinkedType.NPLT_NONE;
            LinkedGuid = 0;
        }
    }

    /// <summary>用以描述一条水管段信息</summary>
    public class NetWaterPipeData
    {
        /// <summary>
        /// This is the key that GetLinkedPipe matches on. Because that method skips Guids of 0 or
        /// below, a segment still holding its default 0 is never found.
        /// </summary>
        public int Guid;
        /// <summary>ams统一图元ID</summary>
        public int ElementId;
        public int SprayNum;                 // 暂时不用，设为0
        public int MinPipeDia;               // 暂时不用，设为0
        public int MaxPipeDia;               // 暂时不用，设为0
        /// <summary>
        /// Diameter, height, thickness and name are kept as text, and the constructor does not set
        /// them, so they start null.
        /// </summary>
        public String PipeDia;
        public String PipeHeight;
        public String PipeThickness;
        public String Name;
        public NetBgType BgPosType;               // 变径方式
        public int BgValue;                  // 变径值
        public int SectionWidth;
        public int SectionHeight;
        public double StartPtX;
        public double StartPtY;
        public double EndPtX;
        public double EndPtY;
        public double Bulge;                 // 目前不使用，请设为0

        /// <summary>描述该水管段一端的连接情况，如果端点连接的是管线，则LinkedType为NPLT_LINE，LinkedGuid为连接管线段的Guid属性值；
        /// 如果是图例或者设备，则LinkedType即为设备类型，LinkedGuid为该图例或者设备的Guid属性值。其它取值可参考枚举量NetPipeLinkedType；</summary>
        public NetPipeLinkedData StartLink;  // 描述起点水管段连接情况
        // 描述终点水管段连接情况
        public NetPipeLinkedData EndLink;

        /// <summary>构造函数</summary>
        public NetWaterPipeData()
        {
            Guid = 0;
            ElementId = 0;
            SprayNum = 0;
            MinPipeDia = 0;
            MaxPipeDia = 0;
            BgPosType = NetBgType.NBT_NONE;
            BgValue = 0;
            SectionWidth = 0;
            SectionHeight = 0;
            StartPtX = 0;
            StartPtY = 0;
            EndPtX = 0;
            EndPtY = 0;
            Bulge = 0;

            // Each end gets its own link object at construction, so StartLink and EndLink are
            // non-null until replaced, and each starts as NPLT_NONE with Guid 0.
            StartLink = new NetPipeLinkedData();
            EndLink = new NetPipeLinkedData();

        }
    }

    /// <summary> 一道完整的水管的数据，一般以设备为起点结尾，内含一系列水管段。 </summary>
    public class NetWaterSystemData
    {
        public String SystemName;                      // 机型系统名称，由用户输入
        public String SystemTypeName;
        public String SystemType;                      // 水系统全名 如“室外消火栓给水系统”，由用户选择
        public String MaterialType;                    // 水管材料类型
        public String HorPipeCADLayerName;             // 读取出来的水平管Cad层名
        public NetElecLoop LoopDim;                       // 系统的回路标注
        public double PipeHeightValue;                 // 管线高度
        public NetBgType BgPosType;                        // 管道变径方式
        /// <summary>
        /// The constructor leaves all lists null. PipeDatas must be assigned before GetLinkedPipe
        /// is called, because it reads PipeDatas.Count directly; lookups through GetEquipData
        /// instead return null when EquipDatas or LinkerDatas is null.
        /// </summary>
        public List<NetWaterPipeData> PipeDatas;       // 所有的水管段数组
        public List<int> EndPipePosList;               // 悬挂点水管出水口list
        public int InputPipePos;                       // 系统进水口
        public List<NetEquipData> EquipDatas;          // 代表设备的数组
        public List<NetEquipData> LinkerDatas;         // 代表连接件的数组
        public List<int> OtherElementIdList;           // 设计总说明把这个系统引到某个位置的图元列表

        /// <summary>
        /// Only the height, the reducing mode and the input position get values; InputPipePos of -1
        /// matches the NetEquipData default.
        /// </summary>
        public NetWaterSystemData()
        {
            PipeHeightValue = 0;
            BgPosType = NetBgType.NBT_NONE;
            InputPipePos = -1;
        }

        /// <summary>获取与某个设备相连的水管</summary>
        public List<NetWaterPipeData> GetLinkedPipe(NetEquipData pLink)
        {
            // A device with no Guid list yields null, while a list whose Guids match nothing
            // yields an empty list, so callers must handle both results.
            if (pLink.LinkedWaterPipeSegGuidArr == null)
                return null;
            int nWaterPipeSegmentsSize = PipeDatas.Count;
            List<NetWaterPipeData> vecFound = new List<NetWaterPipeData>();

            // The outer loop follows the device's Guid order, so results come back in that order
            // and not in PipeDatas order; a Guid listed twice adds the same segment twice.
            for (int i = 0; i < pLink.LinkedWaterPipeSegGuidArr.Count; i++)
            {
                int pLinkedWaterPipeSegGuid = pLink.LinkedWaterPipeSegGuidArr[i];
                if (pLinkedWaterPipeSegGuid <= 0)
                    continue;

                for (int j = 0; j < nWaterPipeSegmentsSize; j++)
                {
                    NetWaterPipeData pPipeSegment = PipeDatas[j];
                    if (pPipeSegment.Guid == pLinkedWaterPipeSegGuid)
                    {
                        vecFound.Add(pPipeSegment);
                        // Only the first segment with a given Guid is taken. Example: the list [5,
                        // 0, 7] against segments with Guids 7 and 5 skips 0 and returns the Guid-5
                        // segment, then the Guid-7 segment.
                        break;
                    }
                }
            }
            return vecFound;
        }

        /// <summary>
        /// Returns the first entry whose Guid equals guid, or null when the list is null or nothing
        /// matches. Unlike GetLinkedPipe, it does not skip 0, so a lookup for 0 can hit an entry
        /// still holding its default Guid.
        /// </summary>
        public static NetEquipData GetEquipData(List<NetEquipData> equipDatas, int guid)
        {
            NetEquipData pLink = null;
            if (equipDatas == null)
                return pLink;
            int nSize = equipDatas.Count;

            for (int i = 0; i < nSize; ++i)
            {
                if (equipDatas[i].Guid == guid)
                {
                    pLink = equipDatas[i];
                    break;
                }
            }
            return pLink;
        }

        public NetEquipData GetLinkedData(NetPipeLinkedData pLinkedData)
        {
            if (pLinkedData == null)
                return null;
            NetEquipData pEquateData;
            // Every type other than NPLT_LINE, NPLT_NONE included, is looked up in LinkerDatas,
            // and NPLT_LINE is looked up in EquipDatas.
            if (pLinkedData.LinkedType != NetPipeLinkedType.NPLT_LINE)
                pEquateData = GetEquipData(LinkerDatas, pLinkedData.LinkedGuid);
            else
                pEquateData = GetEquipData(EquipDatas, pLinkedData.LinkedGuid);
            return pEquateData;
        }

        /// <summary>
        /// Returns 0 when the link is null, is NPLT_LINE, or its Guid is not found in
        /// EquipDatas, so 0 also stands for "no element".
        /// </summary>
        public int GetLinkedEquipmentElementId(NetPipeLinkedData pLinkedData)
        {
            if (pLinkedData == null)
                return 0;
            NetEquipData pEquatData;
            int nRevitElementId = 0;
            // Here non-line links are searched in EquipDatas, whereas GetLinkedData sends them to
            // LinkerDatas, so a Guid present only in LinkerDatas gives 0.
            if (pLinkedData.LinkedType != NetPipeLinkedType.NPLT_LINE)
            {
                pEquatData = GetEquipData(EquipDatas, pLinkedData.LinkedGuid);
                if (pEquatData != null)
                    nRevitElementId = pEquatData.ElementId;
            }
            return nRevitElementId;
        }
    }

    /// <summary> 识别出需要生成的消防系统信息结构 </summary>
    public class NetWaterSystemParams
    {
        public SprinklerType HeadType;                // 喷淋头类型
        public NetBgType BgPosType;
        public double WaterPipeHeight;                // 水平管标高
        public double VerPipeHeight;                              // 垂直管标高
        public String PipeMaterial;                      // 管道材料
        public String PipeSystem;                        // 管道系统

        public String SprayDia;                       // 喷头穿越管直径; 例"DN25"
        public double SprinklerHeadHeight;                        // 喷头安装高度
        public double UpSprinklerHeadHeight;                      // 吊顶喷淋标高
        public String SprinklerHeadDia;               // 喷淋头直径
        public String BranchPipeSprayDia;                       // 立管穿越管直径; 例"DN25"
        public double BranchPipeLevel;                            // 水平支管标高
        //水流方向可调管直径范围
        public String MinPipeSprayDia;                        // 管最小直径; 例"DN25"
        public String MaxPipeSprayDia;                       // 管最大直径; 例"DN25"
        public List<NetWaterSystemData> WaterSystemList;      // 水系统数组
        /// <summary>
        /// Defaults are horizontal, vertical and branch levels of 2.6, head height 2.2, ceiling
        /// head level 3.0, downward heads and the DN strings below; WaterSystemList is left null.
        /// </summary>
        public NetWaterSystemParams()
        {
            HeadType = SprinklerType.SprinklerHead_Down;
            BgPosType = NetBgType.NBT_NONE;
            WaterPipeHeight = 2.6;
            VerPipeHeight = 2.6;
            SprinklerHeadHeight = 2.2;
            UpSprinklerHeadHeight = 3.0;
            BranchPipeLevel = 2.6;
            PipeMaterial = "镀锌钢管";
            PipeSystem = "喷淋系统";
            SprinklerHeadDia = "DN25";
            SprayDia = "DN15";
            BranchPipeSprayDia = "DN65";
            MinPipeSprayDia = "DN15";
            MaxPipeSprayDia = "DN150";
        }
    }

}
