/*
 * Holds one component subtype: its int key, the CategoryID of the category it belongs to, a name,
 * and a default quantity item as both a string and an int id. It converts to other types by
 * reflection via BaseLib.ToObject, and ToExt yields an mComponenttypeExt.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 构件小类
    /// </summary>
	[Serializable]
    public class mComponenttype
	{
        /// <summary>
        /// 小类主键
        /// </summary>
		public int? TypeID
		{
            get { return _TypeID; }
			set{ _TypeID=value;}
		}
        /// <summary>
        /// ComponentCategory表中主键
        /// </summary>
		public int? CategoryID
		{
            // Same name and type as mComponentcategory.CategoryID; nothing here checks that the
            // referenced category exists.
            get { return _CategoryID; }
			set{ _CategoryID=value;}
		}
        /// <summary>
        /// 名称
        /// </summary>
		public string TypeName
		{
            get { return _TypeName; }
			set{ _TypeName=value;}
		}
        /// <summary>
        /// 工程量工程量名称
        /// </summary>
		public string DefaultCalcItem
		{
            get { return _DefaultCalcItem; }
			set{ _DefaultCalcItem=value;}
		}
        /// <summary>
        /// 相应编辑面板工程量0：不存在对应面板   1：不存在对应面板
        /// </summary>
		public int? DefaultCalcItemID
		{
            // Independent of DefaultCalcItem; setting one does not change the other.
            get { return _DefaultCalcItemID; }
			set{ _DefaultCalcItemID=value;}
		}

        public mComponenttype GetBase()
        {
            return this;
        }
        
        private int? _TypeID;
        private int? _CategoryID;
        private string _TypeName;
        private string _DefaultCalcItem;
        private int? _DefaultCalcItemID;

        public object ToObject(Type toObjType)
        {
            ConstructorInfo toInfo = toObjType.GetConstructor(Type.EmptyTypes);
            object toObj = toInfo.Invoke(null);

            BaseLib.ToObject(this, toObj);

            return toObj;
        }

        public T ToObject<T>(Type toObjType)
        {
            // T is applied only by the final cast, so a toObjType that is not a T is built and
            // filled, then throws InvalidCastException.
            ConstructorInfo toInfo = toObjType.GetConstructor(Type.EmptyTypes);
            object toObj = toInfo.Invoke(null);

            BaseLib.ToObject(this, toObj);

            return (T)toObj;
        }


        /// <summary>
        /// The one-item list lets the callback replace the copy; the item at index 0 is returned.
        /// </summary>
        public mComponenttypeExt ToExt(Action<System.Collections.Generic.List<mComponenttypeExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mComponenttypeExt> _ModelExt = new System.Collections.Generic.List<mComponenttypeExt>();
            _ModelExt.Add(this.ToObject<mComponenttypeExt>(typeof(mComponenttypeExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
