/*
 * Contract for a mapper that adds its Entity Framework 6 model configurations to a
 * ConfigurationRegistrar and reports an associated context type.
 */
namespace VeldeVo.ZL.Entity.EntityFrameworkBase.Entity
{
    using System;
    using System.Data.Entity.ModelConfiguration.Configuration;

    public interface IEntityMapper
    {
        System.Type DbContextType { get; }
        void RegistTo(ConfigurationRegistrar configurations);
    }
}
