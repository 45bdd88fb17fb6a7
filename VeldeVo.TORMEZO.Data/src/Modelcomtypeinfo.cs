/*
 * Serializable row of an id, a comtype number, a name and a level. All are plain auto-properties
 * with no validation, so name reads as null and the ints read 0 until set.
 */
using System;
namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// modelcomtypeinfo:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class Modelcomtypeinfo
    {

        public int id
        {
            get;
            set;
        }

        public int comtype
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public int level
        {
            get;
            set;
        }

    }
}
