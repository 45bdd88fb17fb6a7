/*
 * Maps DbPreConfig, keyed by int, to the CellPreConfigs table and names CellConfigDbContext as its
 * owning context through DbContextType.
 */
using System;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.DBSqlite.Mappers.CellConfig
{
    public class PreConfigMapper : EntityConfigurationBase<DbPreConfig, int>
    {
        /// <summary>
        /// The table name CellConfigDbHelper reads.
        /// </summary>
        public PreConfigMapper()
        {
            // This overrides the table name Entity Framework would otherwise derive from the
            // entity class.
            ToTable("CellPreConfigs");
        }

        public override Type DbContextType => typeof(DbContexts.CellConfig.CellConfigDbContext);
    }
}
