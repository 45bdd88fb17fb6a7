/*
 * Holds one floor entry of a conversion result: an int id, floor name, a long ResultId, the file
 * Guid, floor id and an order number. ToObject and ToExt copy it into another type by reflection,
 * ToExt targeting mConvertfloorsresultExt.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
	[Serializable]
    public class mConvertfloorsresult
	{
        /// <summary>
        /// id
        /// </summary>
		public int? id
		{
            get { return _id; }
			set{ _id=value;}
		}
		public string FloorName
		{
            get { return _FloorName; }
			set{ _FloorName=value;}
		}
		public long? ResultId
		{
            get { return _ResultId; }
			set{ _ResultId=value;}
		}
		public Guid? FileId
		{
            get { return _FileId; }
			set{ _FileId=value;}
		}
		public int? FloorId
		{
            get { return _FloorId; }
			set{ _FloorId=value;}
		}
		/// <summary>
		/// Stored as given; the class neither sorts entries nor keeps this unique.
		/// </summary>
		public int? OrderId
		{
            get { return _OrderId; }
			set{ _OrderId=value;}
		}

        /// <summary>
        /// Returns this, not a copy.
        /// </summary>
        public mConvertfloorsresult GetBase()
        {
            return this;
        }
        
        private int? _id;
        private string _FloorName;
        private long? _ResultId;
        private Guid? _FileId;
        private int? _FloorId;
        private int? _OrderId;

        public object ToObject(Type toObjType)
        {
            // GetConstructor returns null for a type with no public parameterless constructor, and
            // the Invoke call then throws.
            ConstructorInfo toInfo = toObjType.GetConstructor(Type.EmptyTypes);
            object toObj = toInfo.Invoke(null);

            BaseLib.ToObject(this, toObj);

            return toObj;
        }

        public T ToObject<T>(Type toObjType)
        {
            ConstructorInfo toInfo = toObjType.GetConstructor(Type.EmptyTypes);
            object toObj = toInfo.Invoke(null);

            BaseLib.ToObject(this, toObj);

            return (T)toObj;
        }


        /// <summary>
        /// The callback runs only when non-null and works on a one-item list; element 0 afterwards
        /// is returned.
        /// </summary>
        public mConvertfloorsresultExt ToExt(Action<System.Collections.Generic.List<mConvertfloorsresultExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mConvertfloorsresultExt> _ModelExt = new System.Collections.Generic.List<mConvertfloorsresultExt>();
            _ModelExt.Add(this.ToObject<mConvertfloorsresultExt>(typeof(mConvertfloorsresultExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
