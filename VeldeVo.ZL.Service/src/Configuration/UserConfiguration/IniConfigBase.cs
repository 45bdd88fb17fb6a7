/*
 * Base for INI-backed settings classes. Each instance opens an IniFile at the given path. It reads
 * or writes every public property of its runtime type under a section named after that type, using
 * one key per property name.
 */
using VeldeVo.ZL.Library.IO;
using System;

namespace VeldeVo.ZL.Service.Configuration.UserConfiguration
{
    public abstract class IniConfigBase
    {
        IniFile _ini;
        protected IniConfigBase(string configFile)
        {
            _ini = new IniFile(configFile);
        }

        public void SetConfigData()
        {
            Type type = this.GetType();
            var tProperties = type.GetProperties();
            foreach (var item in tProperties)
            {
                // An empty or missing value skips the property, so it keeps its current value.
                // Other text is converted to the property type, for example "30" becomes the int
                // 30.
                string iniStrVal = _ini.ReadString(type.Name, item.Name, "");
                if (!string.IsNullOrEmpty(iniStrVal))
                {
                    item.SetValue(this, System.Convert.ChangeType(iniStrVal, item.PropertyType));
                }
            }
        }
        public void SaveConfigData()
        {
            Type type = this.GetType();
            var tProperties = type.GetProperties();
            foreach (var item in tProperties)
            {
                // A null property value gives a null string, which is passed to WriteString as is.
                // Bools are written as "True" or "False", which ChangeType parses back on load.
                string iniStrVal = item.GetValue(this)?.ToString();
                _ini.WriteString(type.Name, item.Name, iniStrVal);
            }
        }
    }
}
