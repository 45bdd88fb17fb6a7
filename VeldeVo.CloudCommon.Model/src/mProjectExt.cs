using System;
using System.Collections.Generic;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.Extension;

namespace VeldeVo.CloudCommon.Model {
    /// <summary>
    /// 项目表
    /// 数据模型:mProject
    /// </summary>
    [Serializable]
    public class mProjectExt : mProject {
        #region 额外属性，只用于查询，不用于编辑操作
        /// <summary>
        /// 第几页
        /// </summary>
        public Int32? CurPage { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int? PageSize { get; set; }
        /// <summary>
        /// 更新时间为其他值时返回 0-最后更新时间降序、1-添加时间降序、2-添加时间升序
        /// </summary>
        public int? OrderBy { get; set; }

        /// <summary>
        /// 更新开始时间
        /// </summary>
        public DateTime? UpdateBeginDate { get; set; }

        /// <summary>
        /// 更新结束时间
        /// </summary>
        public DateTime? UpdateEndDate { get; set; }

        /// <summary>
        /// A plain int, not nullable like most members here. It is 0 on every new instance, so an
        /// unset FileFlag cannot be told apart from one set to 0, and copying from a source that
        /// lacks it leaves 0.
        /// </summary>
        public int FileFlag { get; set; }

        /// <summary>
        /// 用于项目添加的时候
        /// </summary>
        public List<mUserProjectExt> UserProject { get; set; }

        /// <summary>
        /// 项目图片文件
        /// </summary>
        public mNodeExt ProjectImageFile { get; set; }
        #endregion

        #region POST额外属性
        /// <summary>
        /// 应用ID
        /// </summary>
        public int? AppID { get; set; }
        #endregion

        #region POST模拟一个值，RUNTIME值的内存存储值
        /// <summary>
        /// 当前用户ID，用户在获取项目信息时，返回用户的相关信息，如果是空信息，返回匿名用户信息
        /// </summary>
        public Guid? CurUserID { get; set; }
        /// <summary>
        /// 同时获取多个项目，填写项目的ID，用逗号隔开
        /// </summary>
        public string ProjectIDs { get; set; }

        /// <summary>
        /// 返回订单的ID
        /// </summary>
        public Guid? OrderId { get; set; }

        /// <summary>
        /// 项目置顶属性 为1置顶 为0或空时列表里不显示置顶
        /// </summary>
        public int? IsTop { get; set; }

        /// <summary>
        /// 根据当前应用用户ID，当前应用ID，确定权限标识
        /// </summary>
        public userPowerFlag PowerFlag { get; set; }

        #endregion
    }
}
