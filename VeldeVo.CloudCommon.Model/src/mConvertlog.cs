/*
 * Holds one log line for a converted file: an int id, an int type code, text, a timestamp and the
 * file's Guid. It becomes another type through reflection and BaseLib.ToObject, with ToExt giving
 * an mConvertlogExt.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
	[Serializable]
    public class mConvertlog
	{
		public int? LogID
		{
            get { return _LogID; }
			set{ _LogID=value;}
		}
		/// <summary>
		/// An int code; no set of allowed values is enforced here.
		/// </summary>
		public int? LogType
		{
            get { return _LogType; }
			set{ _LogType=value;}
		}
		public string LogContent
		{
            get { return _LogContent; }
			set{ _LogContent=value;}
		}
		public DateTime? LogTime
		{
            get { return _LogTime; }
			set{ _LogTime=value;}
		}
		public Guid? FileID
		{
            get { return _FileID; }
			set{ _FileID=value;}
		}

        /// <summary>
        /// Same instance back.
        /// </summary>
        public mConvertlog GetBase()
        {
            return this;
        }
        
        private int? _LogID;
        private int? _LogType;
        private string _LogContent;
        private DateTime? _LogTime;
        private Guid? _FileID;

        public object ToObject(Type toObjType)
        {
            // Needs a public parameterless constructor on the target type, or Invoke on the null
            // ConstructorInfo throws.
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
        /// Returns index 0 of the list after the callback, which may have replaced the copy.
        /// </summary>
        public mConvertlogExt ToExt(Action<System.Collections.Generic.List<mConvertlogExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mConvertlogExt> _ModelExt = new System.Collections.Generic.List<mConvertlogExt>();
            _ModelExt.Add(this.ToObject<mConvertlogExt>(typeof(mConvertlogExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
