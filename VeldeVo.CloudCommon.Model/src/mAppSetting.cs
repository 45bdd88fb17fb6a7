/*
 * Holds one key/value configuration entry, an id plus a string name and a string value, and can
 * turn itself into another type by reflection; ToExt produces an mAppSettingExt that way and lets
 * a callback adjust it before returning it.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 服务器程序配置管理
    /// </summary>
	[Serializable]
    public class mAppSetting
	{
		public int? ID
		{
            get { return _ID; }
			set{ _ID=value;}
		}
		public string KeyName
		{
            get { return _KeyName; }
			set{ _KeyName=value;}
		}
		public string KeyValue
		{
            get { return _KeyValue; }
			set{ _KeyValue=value;}
		}

        public mAppSetting GetBase()
        {
            return this;
        }
        
        private int? _ID;
        private string _KeyName;
        private string _KeyValue;

        public object ToObject(Type toObjType)
        {
            // Requires a public parameterless constructor on toObjType; without one GetConstructor
            // returns null and Invoke throws.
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
        /// The callback gets a one-item list; the element left at index 0 is returned, so a list
        /// emptied by the callback throws.
        /// </summary>
        public mAppSettingExt ToExt(Action<System.Collections.Generic.List<mAppSettingExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mAppSettingExt> _ModelExt = new System.Collections.Generic.List<mAppSettingExt>();
            _ModelExt.Add(this.ToObject<mAppSettingExt>(typeof(mAppSettingExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
