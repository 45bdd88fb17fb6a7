/*
 * Maps DbVarConfig, keyed by int, to the CellDbVariables table and names CellConfigDbContext as
 * its owning context through DbContextType.
 */
using System;
using System.Data.Entity;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Configuration;
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.DBSqlite.Mappers.CellConfig
{
    public class VarConfigMapper : EntityConfigurationBase<DbVarConfig, int>
    {
        /// <summary>
        /// The table name CellConfigDbHelper reads.
        /// </summary>
        public VarConfigMapper()
        {
            // The table name does not follow the entity's class name, so changing it would break
            // any reader of CellDbVariables.
            ToTable("CellDbVariables");
        }

        public override Type DbContextType => typeof(DbContexts.CellConfig.CellConfigDbContext);
    }
}
