/*
 * Holds one component category: an int key, a name and an int major type. It converts itself into
 * other types by reflection, and ToExt yields an mComponentcategoryExt after an optional callback
 * pass.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
	[Serializable]
    public class mComponentcategory
	{
        /// <summary>
        /// 主键
        /// </summary>
		public int? CategoryID
		{
            get { return _CategoryID; }
			set{ _CategoryID=value;}
		}
        /// <summary>
        /// 大类名称
        /// </summary>
		public string CategoryName
		{
            get { return _CategoryName; }
			set{ _CategoryName=value;}
		}
        /// <summary>
        /// 专业类型
        /// </summary>
		public int? MajorType
		{
            get { return _MajorType; }
			set{ _MajorType=value;}
		}

        /// <summary>
        /// Returns this, typed as the base class.
        /// </summary>
        public mComponentcategory GetBase()
        {
            return this;
        }
        
        private int? _CategoryID;
        private string _CategoryName;
        private int? _MajorType;

        public object ToObject(Type toObjType)
        {
            // Looks up the public constructor with no parameters; a type without one makes the
            // next line throw.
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
        /// The list always starts with exactly one element, the converted copy; the callback may
        /// swap it, and index 0 is what comes back.
        /// </summary>
        public mComponentcategoryExt ToExt(Action<System.Collections.Generic.List<mComponentcategoryExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mComponentcategoryExt> _ModelExt = new System.Collections.Generic.List<mComponentcategoryExt>();
            _ModelExt.Add(this.ToObject<mComponentcategoryExt>(typeof(mComponentcategoryExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
