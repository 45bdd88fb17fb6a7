/*
 * Holds the archive backup settings: whether the default or a custom folder is used, the custom
 * folder path, the automatic backup interval and the most backups to keep. Every property setter
 * stores its value through base.Set on SystomBaseConfig. Three overrides link this model to its
 * INI form. GetIniType names IniBackUpZipConfig, ToIniObject maps this object onto a new
 * IniBackUpZipConfig, and CopyProperties copies an IniBackUpZipConfig's values back into this
 * object.
 */
using AutoMapper;
using DeepCopier;
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System;

namespace VeldeVo.ZL.Service.Configuration.ConfigModel
{
    /// <summary>
    /// 归档打包配置
    /// </summary>
    public class BackUpZipConfig : SystomBaseConfig
    {
        /// <summary>
        /// Both path flags are kept as separate fields, and nothing in this class makes one false
        /// when the other is set.
        /// </summary>
        private bool isDefaultDir;//默认备份路径
        private bool isCustomDir; //自定义备份路径
        private string customDir;//自定义备份路径
        private int autoBackUpTimer;//备份间隔时间
        private int maxBackUpAmount;//最大备份数量

        /// <summary>
        /// 默认备份路径
        /// </summary>
        public bool IsDefaultDir
        {
            get { return isDefaultDir; }
            set
            {
                base.Set(ref isDefaultDir, value);
            }
        }
        /// <summary>
        /// 自定义备份路径
        /// </summary>
        public bool IsCustomDir
        {
            get { return isCustomDir; }
            set
            {
                base.Set(ref isCustomDir, value);
            }
        }
        /// <summary>
        /// 自定义备份路径
        /// </summary>
        public string CustomDir
        {
            get { return customDir; }
            set
            {
                base.Set(ref customDir, value);
            }
        }
        /// <summary>
        /// 备份间隔时间
        /// </summary>
        public int AutoBackUpTimer
        {
            get { return autoBackUpTimer; }
            set
            {
                base.Set(ref autoBackUpTimer, value);
            }
        }
        /// <summary>
        /// 最大备份数量
        /// </summary>
        public int MaxBackUpAmount
        {
            get { return maxBackUpAmount; }
            set
            {
                base.Set(ref maxBackUpAmount, value);
            }
        }
        protected override Type GetIniType()
        {
            return typeof(IniBackUpZipConfig);
        }

        /// <summary>
        /// Uses AutoMapper's static Mapper, so a BackUpZipConfig to IniBackUpZipConfig map must be
        /// configured before this is called.
        /// </summary>
        protected override IniConfigBase ToIniObject()
        {
            return Mapper.Map<BackUpZipConfig, IniBackUpZipConfig>(this);
        }

        /// <summary>
        /// The argument is cast with as, so any object that is not an IniBackUpZipConfig reaches
        /// the copier as null.
        /// </summary>
        protected override void CopyProperties(object obj)
        {
            Copier.Copy<IniBackUpZipConfig, BackUpZipConfig>(obj as IniBackUpZipConfig, this);
        }

        /// <summary>
        /// The defaults are the default folder on, an empty custom path, an interval of 30 and at
        /// most 3 backups; isCustomDir keeps its default of false.
        /// </summary>
        public BackUpZipConfig()
        {
            this.isDefaultDir = true;
            this.customDir = string.Empty;
            this.autoBackUpTimer = 30;
            this.maxBackUpAmount = 3;
        }
    }

}
