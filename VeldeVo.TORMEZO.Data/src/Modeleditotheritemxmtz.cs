/*
 * Serializable row pairing an int id with an xmtz string, the same member name that ModelOtherItem
 * carries.
 */
using System;
namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// editotheritemxmtz:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class Modeleditotheritemxmtz
    {

        public int id
        {
            get;
            set;
        }

        public string xmtz
        {
            get;
            set;
        }

    }
}
