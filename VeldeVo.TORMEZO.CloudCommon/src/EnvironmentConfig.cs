/*
 * Resolves the application's configuration locations and reads sync settings. A single shared
 * instance, reached through Current, builds file paths under the application base directory and
 * reads integer and string values from the appSettings section. Each getter reads again on every
 * call, so nothing is cached apart from the instance.
 */
namespace VeldeVo.TORMEZO.CloudCommon.Common
{
    using System;
    using System.Configuration;
    using System.IO;

    public class EnvironmentConfig
    {
        public static readonly string CONFIG_DIR_NAME = "Config";
        public static readonly string DATATABLEFLAG_FILE_NAME = "Constraint.xml";
        public const int PageSize = 0x2710;
        /// <summary>
        /// Created on first read of Current and returned on every later read.
        /// </summary>
        private static EnvironmentConfig _instance;

        private EnvironmentConfig()
        {
        }

        public static EnvironmentConfig Current
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EnvironmentConfig();
                }
                return _instance;
            }
        }

        public string BaseDir
        {
            get
            {
                return AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        public string ConfigDir
        {
            get
            {
                // This yields the Config folder directly under the application base directory.
                return Path.Combine(this.BaseDir, CONFIG_DIR_NAME);
            }
        }

        public string ConstraintConfigPath
        {
            get
            {
                // The result is BaseDir, then Config, then Constraint.xml, joined with the
                // platform separator.
                return Path.Combine(this.ConfigDir, DATATABLEFLAG_FILE_NAME);
            }
        }

        public string SyncServerName
        {
            get
            {
                return ConfigurationManager.AppSettings["SyncServiceName"];
            }
        }

        public int SyncMaxTaskNum
        {
            get
            {
                // A missing key gives a null string, which Convert.ToInt32 turns into 0, while
                // non-numeric text throws a FormatException.
                return Convert.ToInt32(ConfigurationManager.AppSettings["SyncMaxTaskNum"]);
            }
        }

        public int SyncNewTaskWaitTime
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["SyncNewTaskWaitTime"]);
            }
        }

        public int IsClearTempData
        {
            get
            {
                // This flag comes back as an int rather than a bool, so callers must compare the
                // number themselves.
                return Convert.ToInt32(ConfigurationManager.AppSettings["IsClearTempData"]);
            }
        }

        public int IsDeleteSourceFile
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["IsDeleteSourceFile"]);
            }
        }
    }
}
