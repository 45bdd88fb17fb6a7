/*
 * Keeps the evaluation-summary settings as observable properties that the base config loads from,
 * saves to and resets through an IniEvaluateSummaryConfig. The constructor's values are also the
 * reset defaults, because InitSystemConfig copies a freshly built instance's ini mapping over the
 * current one.
 */
using VeldeVo.ZL.Service.Configuration.UserConfiguration;
using System;

namespace VeldeVo.ZL.Service.Configuration.ConfigModel
{
    public class EvaluateSummaryConfig : SystomBaseConfig
    {
        public EvaluateSummaryConfig()
        {
            // Fields are assigned directly rather than through the properties, so building an
            // instance raises no PropertyChanged. CountryThanPic and ResultPageDisplay keep their
            // type defaults, 0 and false.
            afreshEvaluateResult = true;
            // The first entry of the settings window's list (UserConfigVIewModel).
            evaluateResultRange = "不低于上一次";
            enterpriseThanPic = 1;
        }

        /// <summary>
        /// Backs AfreshEvaluateResult further down; it is declared apart from that property, and
        /// the constructor turns it on.
        /// </summary>
        private bool afreshEvaluateResult;

        private int enterpriseThanPic;

        public int EnterpriseThanPic
        {
            get { return enterpriseThanPic; }
            set { Set(ref enterpriseThanPic, value, nameof(EnterpriseThanPic)); }
        }

        private int countryThanPic;

        public int CountryThanPic
        {
            get { return countryThanPic; }
            set { Set(ref countryThanPic, value, nameof(CountryThanPic)); }
        }

        private bool resultPageDisplay;

        public bool ResultPageDisplay
        {
            get { return resultPageDisplay; }
            set { Set(ref resultPageDisplay, value, nameof(ResultPageDisplay)); }
        }
 
        private string evaluateResultRange;

        public string EvaluateResultRange
        {
            get { return evaluateResultRange; }
            set { Set(ref evaluateResultRange, value, nameof(EvaluateResultRange)); }
        }

        public bool AfreshEvaluateResult
        {
            get { return afreshEvaluateResult; }
            set { Set(ref afreshEvaluateResult, value, nameof(AfreshEvaluateResult)); }
        }

        /// <summary>
        /// 获取对应的 ini 类型
        /// </summary>
        /// <returns></returns>
        protected override Type GetIniType()
        {
            return typeof(IniEvaluateSummaryConfig);
        }

        /// <summary>
        /// 转换到 ini 对象
        /// </summary>
        /// <returns></returns>
        protected override IniConfigBase ToIniObject()
        {
            return AutoMapper.Mapper.Map<EvaluateSummaryConfig, IniEvaluateSummaryConfig>(this);
        }

        /// <summary>
        /// 复制属性
        /// </summary>
        /// <param name="obj"></param>
        protected override void CopyProperties(object obj)
        {
            // Called by SetConfigData after the ini object has read its data, and by
            // InitSystemConfig with a default instance's mapped ini object; both pass an instance
            // of the type that GetIniType names.
            DeepCopier.Copier.Copy<IniEvaluateSummaryConfig, EvaluateSummaryConfig>(obj as IniEvaluateSummaryConfig, this);
        }
    }

}
