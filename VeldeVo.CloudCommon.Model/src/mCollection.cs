/*
 * Records that a user marked a model component: a numeric id, the component and user as Guids, and
 * when it was added. Like the other models here it converts to another type through reflection and
 * BaseLib.ToObject, with ToExt as the path to mCollectionExt.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 模型构件收藏
    /// </summary>
	[Serializable]
    public class mCollection
	{
        /// <summary>
        /// 收藏ID
        /// </summary>
		public int? CollectionID
		{
            get { return _CollectionID; }
			set{ _CollectionID=value;}
		}
        /// <summary>
        /// 构件ID
        /// </summary>
		public Guid? NodeID
		{
            get { return _NodeID; }
			set{ _NodeID=value;}
		}
        /// <summary>
        /// 收藏人ID
        /// </summary>
		public Guid? UserID
		{
            get { return _UserID; }
			set{ _UserID=value;}
		}
        /// <summary>
        /// 收藏时间
        /// </summary>
		public DateTime? AddTime
		{
            get { return _AddTime; }
			set{ _AddTime=value;}
		}

        /// <summary>
        /// Returns this very instance, so changes made through the result change the original.
        /// </summary>
        public mCollection GetBase()
        {
            return this;
        }
        
        private int? _CollectionID;
        private Guid? _NodeID;
        private Guid? _UserID;
        private DateTime? _AddTime;

        public object ToObject(Type toObjType)
        {
            ConstructorInfo toInfo = toObjType.GetConstructor(Type.EmptyTypes);
            object toObj = toInfo.Invoke(null);

            BaseLib.ToObject(this, toObj);

            return toObj;
        }

        /// <summary>
        /// The cast to T is the only link between T and toObjType; a mismatch throws
        /// InvalidCastException after the object has been built and filled.
        /// </summary>
        public T ToObject<T>(Type toObjType)
        {
            ConstructorInfo toInfo = toObjType.GetConstructor(Type.EmptyTypes);
            object toObj = toInfo.Invoke(null);

            BaseLib.ToObject(this, toObj);

            return (T)toObj;
        }


        /// <summary>
        /// A null callback is allowed and skipped; the returned value is list element 0.
        /// </summary>
        public mCollectionExt ToExt(Action<System.Collections.Generic.List<mCollectionExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mCollectionExt> _ModelExt = new System.Collections.Generic.List<mCollectionExt>();
            _ModelExt.Add(this.ToObject<mCollectionExt>(typeof(mCollectionExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
