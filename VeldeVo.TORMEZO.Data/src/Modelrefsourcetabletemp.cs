/*
 * Serializable row with the same five members and types as Modelrefsourcetable, one per column
 * listed in the class summary. The two classes share no base type, so neither can stand in for the
 * other.
 */
using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// id	integer
    ///datatype	string
    ///modelext	blob
    ///buffer	blob
    ///detail	string
    /// </summary>
    [Serializable]
    public class Modelrefsourcetabletemp
    {
        public int id
        {
            get;
            set;
        }

        public string datatype
        {
            get;
            set;
        }

        public Byte[] modelext
        {
            get;
            set;
        }

        public Byte[] buffer
        {
            get;
            set;
        }

        public string detail
        {
            get;
            set;
        }
    }
}
