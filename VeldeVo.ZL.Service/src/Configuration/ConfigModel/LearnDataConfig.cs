/*
 * Holds data-generation and evaluation settings as observable properties that the base config
 * loads from, saves to and resets through an IniLearnDataConfig. The constructor sets the defaults
 * that InitSystemConfig restores: SuperPartialNumber 3, DecimalsCount 1, the first range choice,
 * and PopVariableSet and AutoEvaluation on, while CtrdecimalsCount stays false.
 */
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System;

namespace VeldeVo.ZL.Service.Configuration.ConfigModel
{
    public class LearnDataConfig : SystomBaseConfig
    {
        public LearnDataConfig()
        {
            // Fields rather than properties are assigned, so no PropertyChanged is raised while
            // the instance is built.
            superPartialNumber = 3;
            decimalsCount = 1;
            // The first entry of the settings window's list (UserConfigVIewModel), which its 恢复默认 selects.
            dataGenerationRange = "大于93%";
            popVariableSet =true;
            autoEvaluation = true;
        }

        private int decimalsCount;

        public int DecimalsCount
        {
            get { return decimalsCount; }
            set { Set(ref decimalsCount, value, nameof(DecimalsCount)); }
        }

        private bool ctrdecimalsCount;

        public bool CtrdecimalsCount
        {
            get { return ctrdecimalsCount; }
            set { Set(ref ctrdecimalsCount, value, nameof(CtrdecimalsCount)); }
        }

        private int superPartialNumber;

        public int SuperPartialNumber
        {
            get { return superPartialNumber; }
            set { Set(ref superPartialNumber, value, nameof(SuperPartialNumber)); }
        }

        private string dataGenerationRange;

        public string DataGenerationRange
        {
            get { return dataGenerationRange; }
            set { Set(ref dataGenerationRange, value, nameof(DataGenerationRange)); }
        }

        private bool popVariableSet;

        public bool PopVariableSet
        {
            get { return popVariableSet; }
            set { Set(ref popVariableSet, value, nameof(PopVariableSet)); }
        }

        private bool autoEvaluation;

        public bool AutoEvaluation
        {
            get { return autoEvaluation; }
            set { Set(ref autoEvaluation, value, nameof(AutoEvaluation)); }
        }

        /// <summary>
        /// 获取对应的 ini 类型
        /// </summary>
        /// <returns></returns>
        protected override Type GetIniType()
        {
            return typeof(IniLearnDataConfig);
        }

        /// <summary>
        /// 转换到 ini 对象
        /// </summary>
        /// <returns></returns>
        protected override IniConfigBase ToIniObject()
        {
            // Builds a fresh IniLearnDataConfig from the current values on each call.
            // SaveConfigData saves that object, and InitSystemConfig calls this on a new default
            // instance.
            return AutoMapper.Mapper.Map<LearnDataConfig, IniLearnDataConfig>(this);
        }

        /// <summary>
        /// 复制属性
        /// </summary>
        /// <param name="obj"></param>
        protected override void CopyProperties(object obj)
        {
            // Runs in SetConfigData after the ini object has loaded its data, so the loaded values
            // replace the constructor's defaults.
            DeepCopier.Copier.Copy<IniLearnDataConfig, LearnDataConfig>(obj as IniLearnDataConfig, this);
        }
    }

}
