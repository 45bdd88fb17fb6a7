using System;
using VeldeVo.Common.Extension;
using VeldeVo.CloudCommon;

namespace VeldeVo.CloudCommon.Model {
    /// <summary>
    /// 文件列表
    /// 数据模型:mNode
    /// </summary>
    [Serializable]
    public class mNodeExt : mNode, ICastable, ISerizlizeUrl {
        #region 只用于查询等上下文需要返回的结果
        /// <summary>
        /// 当前要显示的页码
        /// </summary>
        public int? CurPage {get; set;}
        /// <summary>
        /// 分页大小
        /// </summary>
        public int? PageSize { get; set; }

        /// <summary>
        /// 指定修改状态
        /// </summary>
        public long? TargetRevisionID { get; set; }
        /// <summary>
        /// 搜索值
        /// </summary>
        public string SearchValue { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? SearchBeginDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? SearchEndDate { get; set; }
        /// <summary>
        /// 添加时间范围0:1-3天内 ,2-3-7天内  
        /// </summary>
        public int? SearchTimeLine { get; set; }
        /// <summary>
        /// 要查询的顶层节点的路径
        /// </summary>
        public string TopNodeIDPath { get; set; }
        /// <summary>
        /// 要查询的文件类型数组:4,8 图纸 轴测图
        /// 0-文件夹类型，1-PDF类型、2-DWG类型，3-视频类型、4-图片类型，5-模型类型，6-文本类型，7-配置文件类型 8-RVT，-9 Navis
        /// </summary>
        public string NodeTypes { get; set; }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProjectName { get; set; }
        /// <summary>
        /// 子项目名称
        /// </summary>
        public string SubProjectName { get; set; }
        /// <summary>
        /// 返回应用ID
        /// </summary>
        public bool? ReturnAppID { get; set; }
        /// <summary>
        /// 排序类型  1-按添加时间降序排列 2-按添加时间升序排列 3-按文件名降序排列 4-按文件名升序排列 0-文件夹优先按时间降序排列  5-文件夹优先按时间升序排列
        /// </summary>
        public int? OrderBy { get; set; }

        /// <summary>
        /// 文件类型ID集合
        /// </summary>
        public string FileTypeIds { get; set; }
        /// <summary>
        /// 节点ID集合
        /// </summary>
        public string NodeIDs { get; set; }
        #endregion

        #region 属性存储属性
        /// <summary>
        /// 文件ID
        /// </summary>
        public Guid? FileID { get; set; }
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; set; }
        /// <summary> /// 0-PDF类型、1-DWG类型，2-视频类型、3-图片类型，4-模型类型，5-文本类型，6-配置文件类型 </summary>
        public int? FileTypeId { get; set; }
        /// <summary>
        /// 文件所属桶
        /// </summary>
        public string FileBucket { get; set; }
        /// <summary>
        /// 文件所有key
        /// </summary>
        public string FileKey { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public long? FileSize { get; set; }
        /// <summary>
        /// 文件Md5
        /// </summary>
        public string FileMd5 { get; set; }
        /// <summary>
        /// 文件扩展名
        /// </summary>
        public string FileExtension { get; set; }
        /// <summary>
        /// 压缩文件后的md5值，在服务器端进行压缩之后记录
        /// </summary>
        public string ZipFileMd5 { get; set; }
        /// <summary>
        /// 文件存储类型，0直存，1压缩后的
        /// </summary>
        public int IsZip { get; set; }
        /// <summary>
        /// 文件的相对路径，用于文件夹内显示文件的路径信息，只用于查询返回使用，返回的为已经拼接的路径
        /// </summary>
        public string FilePath { get; set; }
        #endregion

        #region 与版本表mNodeRevision相关字段
        /// <summary>
        /// 记录文件名的修复版本ID（所有文件节点的Rev，可能为Null）
        /// </summary>
        public long? NodeRevisionId { get; set; }
        /// <summary>
        /// 记录修复版本中的文件名的名称
        /// </summary>
        public string RevisionNodeName { get; set; }
        /// <summary>
        /// 用于通过更新的时候开启版本控制时，用于个更新前直接放到Node尚未创建Rev之前的Rev属性，该属性会
        /// </summary>
        public mNodeRevisionExt NodeRevision { get; set; }
        #endregion

        #region 扩展属性：Post根据应用不同，返回额外属性
        /// <summary>
        /// 应用ID
        /// </summary>
        public int? AppID { get; set; }
        /// <summary>
        /// 应用ID集合，用,隔开
        /// </summary>
        public string AppIDs { get; set; }
        /// <summary>
        /// 应用名称
        /// </summary>
        public string AppName { get; set; }
        /// <summary>
        /// 返回文件是否被删除
        /// </summary>
        public int? IsDel { get; set; }
        /// <summary>
        /// 添加用户
        /// </summary>
        public string RevisionUser { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? RevisionTime { get; set; }

        /// <summary>
        /// 转换状态
        /// </summary>
        public int? ConvertStatus { get; set; }
        /// <summary>
        /// 转换结果描述
        /// </summary>
        public string ConvertResultDesc { get; set; }

        /// <summary>
        /// 记录Node的管理形式
        /// </summary>
        public long PowerCode { get; set; }
        /// <summary>
        /// 全路径名称
        /// </summary>
        public string NodePathName { get; set; }

        /// <summary> /// 数据展示形式 </summary> /// <remarks> /// 为空等于　0 ：响应所有返回及分享有效 /// 为１时只在选项文件找那中出现 ///为２时只在网站本身展示　/// 为值不等于０且为３时不出现在选择文件，不出现在回收区，但是在网站本身看到 /// 为９时表示文件虽然可显示，但是正在进行数据的压缩等的操作，应禁止用户进行无关的操作 /// </remarks>
        public int? ModelShowType { get; set; }

        /// <summary>
        /// 返回的惟一操作ID
        /// </summary>
        public string OperateId { get; set; }

        /// <summary>
        /// 根据文件是否完成转换返回结果，非0表示已转换，01表示未转换
        /// </summary>
        public int? SearchConverted { get; set; }
        /// <summary>
        /// 是否返回被分享的文件
        /// </summary>
        public int? ShareFile { get; set; }

        /// <summary>
        /// 是否返回平台颜色信息
        /// </summary>
        public int? searchWithColor { get; set; }
        /// <summary>
        /// 文件颜色集合, A文件颜色: aRed-aBlue-aAlpha-bRed-bBlue-bAlpha
        /// </summary>
        public int[] Colors { get; set; }

        /// <summary>
        /// 搜索的文件的创建者
        /// </summary>
        public string SearchCreateId { get; set; }

        /// <summary>
        /// 是否查询目录
        /// </summary>
        public bool? SubDirectory { get; set; }
        #endregion
    }
}
