/*
 * Holds two process-wide nullable switches, shared by all callers and null until some code assigns
 * them.
 */
namespace VeldeVo.ZL.GARTEREL.Pack.ConfigOper
{
    public class TableConfigSet
    {
        /// <summary>
        /// 是否允许自动计算项次号
        /// </summary>
        public static bool? AutoFillNumber { get; set; }
        public static bool? AutoImportLearnData { get; set; }
    }
}
