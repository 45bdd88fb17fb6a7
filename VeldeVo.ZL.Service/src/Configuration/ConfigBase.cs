/*
 * Reads and writes named settings stored as strings in the system database's SystemConfigMge,
 * reached through SystemDbContextFactory.Instance and looked up by setting name. A derived class
 * can fill all of its public properties at once with ReadConfigData, which matches each property
 * name to a setting of the same name. GetConfig, GetBoolConfig and SetConfig read and write single
 * settings.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Entity.Entities.System;

namespace VeldeVo.ZL.Service.Configuration
{
    internal class ConfigBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool GetBoolConfig(string configName)
        {
            var holder = SystemDbContextFactory.Instance.SystemConfigMge.Get(configName);
            bool result = false;
            // A missing setting gives a null Value, which TryParse rejects, so absent, empty and
            // unparsable values all yield false; parsing ignores case, so the "True" stored by
            // SetConfig(name, true) reads back as true.
            if (bool.TryParse(holder?.Value, out result))
            {
                return result;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ReadConfigData()
        {
            // GetType returns the runtime type, so the derived class's public properties are the
            // ones filled.
            var classType = GetType();
            var propertyInfos = classType.GetProperties();
            foreach (var childPro in propertyInfos)
            {
                var newValue =GetConfig(childPro.Name);
                // A missing or empty setting leaves the property untouched, so defaults assigned
                // before the call survive.
                if (!string.IsNullOrEmpty(newValue))
                {
                    // Convert.ChangeType turns "30" into 30 for an int property; a value that
                    // cannot convert throws, and the properties after it in the loop are then not
                    // read.
                    childPro.SetValue(this, Convert.ChangeType(newValue, childPro.PropertyType));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string GetConfig(string configName)
        {
            return SystemDbContextFactory.Instance.SystemConfigMge.Get(configName)?.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SetConfig(string configName, object configValue)
        {
            DbSystemConfig configHolder = SystemDbContextFactory.Instance.SystemConfigMge.Get(configName);
            // Updates the existing row, or adds a new one whose Id is the setting name; either way
            // the value is stored through ToString, so configValue must not be null.
            if (configHolder != null)
            {
                configHolder.Value = configValue.ToString();
                SystemDbContextFactory.Instance.SystemConfigMge.Update(configHolder);
            }
            else
            {
                var newHolder = new DbSystemConfig()
                {
                    Id = configName,
                    Value = configValue.ToString()
                };
                SystemDbContextFactory.Instance.SystemConfigMge.Add(newHolder);
            }
        }
    }
}
