using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 楼层定义 
    /// </summary>
    [Serializable]
    public class ModelFloor
    {
        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 根据ShowID的值排序显示楼层
        /// </summary>
        public int ShowID { get; set; }

        /// <summary>
        /// 楼层名称
        /// </summary>
        public string LCMC { get; set; }

        /// <summary>
        /// 1地上2地下
        /// </summary>
        public int LCXZ { get; set; }

        /// <summary>
        /// 层数(地上及避难层统一排序,从1开始；地下层统一排序,用负数表示,-1 ,-2 ，-3 ...)
        /// </summary>
        public int CS { get; set; }

        /// <summary>
        /// 层高
        /// </summary>
        public string CG { get; set; }

        /// <summary>
        /// 是否标准层，0否 1是
        /// </summary>
        public int LDMBG { get; set; }

        /// <summary>
        /// 梯前室
        /// </summary>
        public string TQD { get; set; }

        /// <summary>
        /// 池底间距
        /// </summary>
        public string ZDJ { get; set; }

        /// <summary>
        /// 计算砂石池子坑土方坡度的时候保存池底的间距。
        /// 砂石池子间距=ZDJ - SJDJ，SJDJ是砂石间距，用户可以通过菜单来设置
        /// </summary>
        public string SJDJ { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string BZ { get; set; }

        /// <summary>
        /// 墙体建筑面积
        /// </summary>
        public string ZTJZMJ { get; set; }

        /// <summary>
        /// 原体建筑面积
        /// </summary>
        public string YTJZMJ { get; set; }

        /// <summary>
        /// 计算平法面积的时候每个墙段之间的最新距离
        /// </summary>
        public string JSS { get; set; }

        /// <summary>
        /// 楼层编号
        /// </summary>
        public int BH { get; set; }

        /// <summary>
        /// 电脉井
        /// </summary>
        public int DMJ { get; set; }
    }
}
