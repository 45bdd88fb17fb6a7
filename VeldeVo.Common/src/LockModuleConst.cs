namespace VeldeVo.Common
{
    /// <summary>
    /// Module ids are reused across product lines. DefaultModule, ModuleIdBimMbJcmk, ModuleIdBimJsj
    /// and ModuleIdBimSgCh all equal 1, and the four Cad ids all equal 255. A value alone cannot
    /// tell these constants apart, and a switch using two equal ones as case labels will not
    /// compile.
    /// </summary>
    public class LockModuleConst
    {
        //RevitPLus时代,软件用精简的模块,对应软件视图别
        /// <summary>
        /// 《简】模安全.
        /// </summary>
        public const int ModuleIdRevitJmfm = 128;
        /// <summary>
        /// 《简】审数据.dll
        /// </summary>
        public const int ModuleIdRevitShsj = 129;
        /// <summary>
        /// 《简】安组利,我要批注/下载更新,模型下载/成本统计.durce,收集数据/直接下载模型数据
        /// </summary>
        public const int ModuleIdRevitAzsl = 130;
        /// <summary>
        /// 5D模型编辑
        /// </summary>
        public const int ModuleIdBim5DEdit = 131;
        /// <summary>
        /// 5D模型浏览
        /// </summary>
        public const int ModuleIdBim5DBrowse = 132;
        /// <summary>
        /// Revit 施工助手8.0时代使用的
        /// 模块ID为1代表全模块
        /// </summary>
        public const int DefaultModule = 1;


        /// <summary>
        /// 模型审查―界面操作
        /// </summary>
        public const int ModuleIdBimMbJcmk = 1;
        /// <summary>
        /// 模型审查-审查平台
        /// </summary>
        public const int ModuleIdBimMbPtpm = 2;
        /// <summary>
        /// 模型审查-高级批注
        /// </summary>
        public const int ModuleIdBimMbGjpm = 3;

        /// <summary>
        /// 模型编辑
        /// </summary>
        public const int ModuleIdBimJsj = 1;

        /// <summary>
        /// 模型策划
        /// </summary>
        public const int ModuleIdBimSgCh = 1;

        //天正同事助手时代使用的,七个
        /// <summary>
        /// 天正系列增加模块测试,现有全局才可以通讯第三方日志数据
        /// </summary>
        public const int ModuleIdCadTjslTj = 255;
        /// <summary>
        /// 国家天正施工助手-《标-》内
        /// </summary>
        public const int ModuleIdCadTjslGj = 255;
        /// <summary>
        /// 工友国家天正施工助手-《标-》内
        /// </summary>
        public const int ModuleIdCadTjslGs = 255;
        /// <summary>
        /// Cad安组利
        /// </summary>
        public const int ModuleIdCadAzsl = 255;



    }
}
