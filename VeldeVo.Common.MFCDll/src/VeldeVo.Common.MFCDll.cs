/*
 * Two int-backed enumerations; each has a zero-valued error member, so a default or unset value
 * reads as an error.
 */
namespace VeldeVo.Common.MFCDll
{
    public enum NET_HiBIM_Model : int
    {
        HiBIM_ERROR = 0, // 返回空值时的报错
        /// <summary>
        /// Values count up implicitly from here: HiBIM_TJJM is 1 and HiBIM_CABLETRAY is 13, so
        /// inserting a member renumbers those after it.
        /// </summary>
        HiBIM_TJJM,
        HiBIM_JDJM,
        HiBIM_SHCT,
        HiBIM_TJSL,
        HiBIM_AZSL,
        HiBIM_PZGN,
        HiBIM_TJSH,
        HiBIM_AZSH,
        HiBIM_JDSH,
        HiBIM_ZDJ,
        HiBIM_JDYZ,
        HiBIM_JFYZ,
        HiBIM_CABLETRAY,
        HiBIM_5All = 100, // 5个（喷洒、温感、烟感、消火栓、广播）
    }
    public enum NET_HiBIM_Model_CDBZ : int
    {
        HiBIM_ERROR = 0, // 返回空值时的报错
        HiBIM_CDBZ,
    }
}
