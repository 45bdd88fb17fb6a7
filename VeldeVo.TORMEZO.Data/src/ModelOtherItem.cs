/*
 * Serializable row of an int id, eleven string fields from zyname through xmtz, and an int
 * mainmode. All are plain auto-properties with no checks, so each unset string reads as null.
 */
using System;
namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// editotheritem:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class ModelOtherItem
    {

        public int id
        {
            get;
            set;
        }

        public string zyname
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string gg
        {
            get;
            set;
        }

        public string unit
        {
            get;
            set;
        }

        /// <summary>
        /// quantity is kept as text, not a number, so any code that sums or compares it must parse
        /// it first.
        /// </summary>
        public string quantity
        {
            get;
            set;
        }

        /// <summary>
        /// formula is also plain text and is never evaluated by this class.
        /// </summary>
        public string formula
        {
            get;
            set;
        }

        public string bs
        {
            get;
            set;
        }

        public string bz
        {
            get;
            set;
        }

        public string qddecode
        {
            get;
            set;
        }

        public string qddename
        {
            get;
            set;
        }

        public string xmtz
        {
            get;
            set;
        }

        /// <summary>
        /// mainmode has no range check, and a row that never sets it reads 0.
        /// </summary>
        public int mainmode
        {
            get;
            set;
        }

    }
}
