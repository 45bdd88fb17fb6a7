/*
 * Explicit integer file-type codes: 1 to 27 for file kinds, 100 and up for directory nodes.
 */
namespace VeldeVo.CloudClient.ViewModel
{
    /// <summary>
    /// 文件类型枚举
    /// </summary>
    public enum mFileType
    {
        Word = 1,
        Drawing = 2,
        Table = 3,
        Picture = 4,
        Video = 5,
        Package = 6,
        Other = 7,
        Skp = 8,
        Rvt = 9,
        PBIM = 10,
        Zip = 11,
        Obj =12,
        Pdf = 13,
        Ppt = 14,
        Txt = 15,
        Dae = 16,
        Dwf = 17,
        Dxf = 18,
        Nwd = 19,
        Z720 = 21,
        Nwc = 22,
        Ifc = 23,
        Pmlink = 24,
        Rfa = 25,
        Rte = 26,
        Pmerge =27,
        /// <summary>
        /// Declared out of order; its 20 fills the gap between Nwd 19 and Z720 21.
        /// </summary>
        Zhuanyewenjian=20,
        //只作为（ProjectCenter目录树中节点给缩进图标用）
        DirectoryNode = 100,   //表示此节点是目录，没有实际对应文件类型
        /// <summary>
        /// Marker values are 100 plus the folder number, e.g. 100 + 03 = 103.
        /// </summary>
        ModelDirectoryNode = 103,   //表示此节点是专业模型(编号03)，没有实际对应文件类型
        CADDirectoryNode = 105,   //表示此节点是CAD图纸(编号05)，没有实际对应文件类型
        ProfessionDirectoryNode = 107,   //表示此节点是专业文档(编号07)，没有实际对应文件类型
    }
}
