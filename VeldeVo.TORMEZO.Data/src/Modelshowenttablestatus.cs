/*
 * Serializable row pairing an int id with an int state.
 */
using System;

namespace VeldeVo.TORMEZO.Data
{
	[Serializable]
    public class Modelshowenttablestatus
	{

        public int id
		{
			get;
			set;
		}

        public int state
		{
			get;
			set;
		}
	}
}
