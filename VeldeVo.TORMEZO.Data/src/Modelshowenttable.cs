/*
 * Serializable row tying an id and proid to a gjid, with buffer and modelext byte arrays, a
 * privategj int, and two version ints, rev and delrev. All are plain auto-properties, so the ints
 * default to 0 and the arrays to null.
 */
using System;

namespace VeldeVo.TORMEZO.Data
{
	[Serializable]
    public class Modelshowenttable
	{

        public int id
		{
			get;
			set;
		}

        public int proid
        {
            get;
            set;
        }

        public int gjid
		{
			get;
			set;
		}

		public Byte[] buffer
		{
			get;
			set;
		}

		public Byte[] modelext
		{
			get;
			set;
		}

        public int privategj
		{
			get;
			set;
		}
        /// <summary>
        /// 模型的版本
        /// </summary>
        public int rev
        {
            get;
            set;
        }
        /// <summary>
        /// 构件删除的版本
        /// </summary>
        public int delrev
        {
            get;
            set;
        }
	}
}
