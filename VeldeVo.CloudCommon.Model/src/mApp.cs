/*
 * Holds one application record as nullable properties over private fields, and can turn itself
 * into another type by reflection, mainly the memberless subclass mAppExt. ToObject creates the
 * target instance and passes it with this one to BaseLib.ToObject. ToExt builds its copy through
 * ToObject and lets an optional callback adjust it before returning it.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 应用定义
    /// </summary>
	[Serializable]
    public class mApp
	{
        /// <summary>
        /// 应用ID
        /// </summary>
		public int? AppID
		{
            get { return _AppID; }
			set{ _AppID=value;}
		}
        /// <summary>
        /// 应用名称
        /// </summary>
		public string AppName
		{
            get { return _AppName; }
			set{ _AppName=value;}
		}
        /// <summary>
        /// 密钥
        /// </summary>
		public string AppSecret
		{
            get { return _AppSecret; }
			set{ _AppSecret=value;}
		}
        /// <summary>
        /// 系统权限
        /// </summary>
		public int? AppPowerCode
		{
            get { return _AppPowerCode; }
			set{ _AppPowerCode=value;}
		}
        /// <summary>
        /// 应用类型：1为数字化交付平台；2为旧版模型解析服务器；3为新版模型解析服务器
        /// </summary>
        public int? AppType
        {
            get { return _AppType; }
            set { _AppType = value; }
        }

        /// <summary>
        /// Returns the same reference, not a copy; on an mAppExt it gives that object typed as
        /// mApp.
        /// </summary>
        public mApp GetBase()
        {
            return this;
        }
        
        private int? _AppID;
        private string _AppName;
        private string _AppSecret;
        private int? _AppPowerCode;
        private int? _AppType;

        public object ToObject(Type toObjType)
        {
            // Finds the public parameterless constructor; if the type has none this is null and
            // the Invoke below throws.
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
        /// Wraps the converted copy in a one-item list so the callback can change or replace it;
        /// whatever sits at index 0 afterwards is returned, and a list the callback empties makes
        /// that index throw.
        /// </summary>
        public mAppExt ToExt(Action<System.Collections.Generic.List<mAppExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mAppExt> _ModelExt = new System.Collections.Generic.List<mAppExt>();
            _ModelExt.Add(this.ToObject<mAppExt>(typeof(mAppExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
