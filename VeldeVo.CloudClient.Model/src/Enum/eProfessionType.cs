using System;

namespace VeldeVo.CloudClient.Model.Enum
{
    /// <summary>
    /// Each member carries an explicit fixed code, not in numeric order; keep the numbers when
    /// adding or reordering members. No member is 0.
    /// </summary>
    public enum eProfessionType
    {
        /// <summary>
        /// 模型
        /// </summary>
        HiBIM = 122,
        /// <summary>
        /// BIM5D
        /// </summary>
        BIM5D = 123,
        /// <summary>
        /// 设施
        /// </summary>
        iBIM = 128,
        /// <summary>
        /// 土建算量
        /// </summary>
        TUJIAN = 3,
        /// <summary>
        /// 安装算量
        /// </summary>
        ANZHUANG = 115,
        /// <summary>
        /// 斜坡屋顶
        /// </summary>
        CEHUA = 299,
        /// <summary>
        /// 模板工具
        /// </summary>
        MUBAN = 294,
        /// <summary>
        /// 绞手架工具
        /// </summary>
        JIAOSHOUJIA = 295,
        /// <summary>
        /// 驾驶舱
        /// </summary>
        PROJECT = 230
    }
}
