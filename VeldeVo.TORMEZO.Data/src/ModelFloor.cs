using System;
namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// floor:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class ModelFloor
    {
        /// <summary>
        /// 楼层数据ID
        /// </summary>
        public int ID
        {
            get;
            set;
        }
        /// <summary>
        /// ShowID is kept apart from ID, so the display order can change without touching the row
        /// key.
        /// </summary>
        public int ShowID
        {
            get;
            set;
        }

        /// <summary>
        /// 楼层名称
        /// </summary>
        public string LCMC
        {
            get;
            set;
        }

        /// <summary>
        /// 楼层性质
        /// </summary>
        public string LCXZ
        {
            get;
            set;
        }

        /// <summary>
        /// 层数
        /// </summary>
        public int CS
        {
            // The floor count is an int, while the heights and elevations below are strings.
            get;
            set;
        }

        /// <summary>
        /// 层高
        /// </summary>
        public string CG
        {
            // Heights and elevations are held as text, so a caller that does arithmetic must parse
            // them and handle null, empty or non-numeric values.
            get;
            set;
        }

        /// <summary>
        /// 累到某层
        /// </summary>
        public int LDMBG
        {
            // This is an int, unlike the string elevations around it; 0 is also what an unset row
            // holds.
            get;
            set;
        }

        /// <summary>
        /// 图签底标高
        /// </summary>
        public string TQD
        {
            get;
            set;
        }

        /// <summary>
        /// 正负零标高
        /// </summary>
        public string ZDJ
        {
            get;
            set;
        }

        /// <summary>
        /// 设计地坪标高
        /// </summary>
        public string SJDJ
        {
            get;
            set;
        }

        /// <summary>
        /// FileName has no default and stays null until set.
        /// </summary>
        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string BZ
        {
            get;
            set;
        }

        /// <summary>
        /// 装配率分类汇总时，占地计算建筑面积
        /// </summary>
        public string ZTJZMJ
        {
            // These area and length fields are strings as well and need parsing before any sum.
            get;
            set;
        }

        /// <summary>
        /// 其他楼层相对首层的层高
        /// </summary>
        public string YTJZMJ
        {
            get;
            set;
        }

        /// <summary>
        /// 锚固筋长度清单子目（楼层信息）
        /// </summary>
        public string JSS
        {
            get;
            set;
        }
        /// <summary>
        /// 楼层编号，用于获得第几层，区分负层，非建筑用
        /// </summary>
        public int BH { get; set; }

        /// <summary>
        /// 单面积，用于不建筑面积计算规则
        /// </summary>
        public int DMJ { get; set; }
    }
}
