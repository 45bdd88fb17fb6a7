using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using System;
using System.Data.Entity;

namespace VeldeVo.ZL.DBSqlite.DbContexts.CellConfig
{
    /// <summary>
    /// 标段应用配置接口
    /// </summary>
    public interface ICellConfigMge : IDisposable, ISqliteOperation
    {
        /// <summary>
        /// 预设类别配置
        /// </summary>
        IPreConfigMge PreConfigMge { get; }

        /// <summary>
        /// 变量配置
        /// </summary>
        IVarConfigMge VarConfigMge { get; }

        /// <summary>
        /// 项目配置
        /// </summary>
        IItemConfigMge ItemConfigMge { get; }

        /// <summary>
        /// 历史变量
        /// </summary>
        IAssConfigMge AssConfigMge { get; }

        /// <summary>
        /// 变量配置
        /// </summary>
        DbSet<DbVarConfig> VarConfigs { get; set; }

        /// <summary>
        /// 项目配置
        /// </summary>
        DbSet<DbItemConfig> ItemConfigs { get; set; }

        /// <summary>
        /// 预设配置
        /// </summary>
        DbSet<DbPreConfig> PreConfigs { get; set; }

        /// <summary>
        /// 过程数据配置
        /// </summary>
        DbSet<DbAssConfig> AssConfigs { get; set; }
    }
}
