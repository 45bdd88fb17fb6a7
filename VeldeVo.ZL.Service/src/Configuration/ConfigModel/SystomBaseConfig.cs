using GalaSoft.MvvmLight;
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System;

namespace VeldeVo.ZL.Service.Configuration.ConfigModel
{
    /// <summary>
    /// 基础配置
    /// </summary>
    public abstract class SystomBaseConfig : ObservableObject
    {
        #region 属性

        /// <summary>
        /// ini 配置对象
        /// </summary>
        private IniConfigBase _iniConfig;

        #endregion

        #region 抽象方法要求实现

        /// <summary>
        /// 获取对应的 ini 类型
        /// </summary>
        /// <returns></returns>
        protected abstract Type GetIniType();

        /// <summary>
        /// 转换到 ini 对象
        /// </summary>
        /// <returns></returns>
        protected abstract IniConfigBase ToIniObject();

        /// <summary>
        /// 复制属性
        /// </summary>
        /// <param name="obj"></param>
        protected abstract void CopyProperties(object obj);

        #endregion

        #region 方法

        /// <summary>
        /// 获取 ini 配置对象
        /// </summary>
        /// <returns></returns>
        private IniConfigBase GetIniConfigBase()
        {
            // The ini object is created once and cached, so SetConfigData and SaveConfigData reuse
            // it until InitSystemConfig clears it. GetIniType must return a type with a public
            // parameterless constructor that derives from IniConfigBase, or the cast yields null.
            if (_iniConfig == null)
            {
                var obj = Activator.CreateInstance(GetIniType());
                _iniConfig = obj as IniConfigBase;
            }
            return _iniConfig;
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// 设置配置数据
        /// </summary>
        public void SetConfigData()
        {
            // Loads the ini store into the cached ini object first, then copies its values onto
            // this model so bound views see the stored settings.
            var ini = GetIniConfigBase();
            ini.SetConfigData();
            CopyProperties(ini);
        }

        /// <summary>
        /// 重新初始化系统配置
        /// </summary>
        public void InitSystemConfig()
        {
            // The defaults are those a new model's constructor sets; they are copied over this one
            // through that model's ini object, and the cached ini object is dropped.
            _iniConfig = null;
            CopyProperties(((SystomBaseConfig)Activator.CreateInstance(GetType())).ToIniObject());
        }

        /// <summary>
        /// 保存配置数据
        /// </summary>
        public void SaveConfigData()
        {
            // Saving maps the current property values into a new ini object each time; the cached
            // instance is not involved.
            var ini = ToIniObject();
            if (ini != null)
            {
                ini.SaveConfigData();
            }
        }

        #endregion
    }
}
