/*
 * Orders ManagementModelInfoViewModel items by a property named at construction. The property is
 * read by reflection and the values are compared with dynamic > and <, so the property's type must
 * support those operators at run time. Items with an empty ProjectID go first in both directions.
 * The generic Compare checks ProjectID and then hands off to Ascending or Descending. Each of
 * these reads the property through GetObjValue on each comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace VeldeVo.CloudClient.ViewModel
{
    public class ManagementModelInfoViewModelComparer : IComparer, IComparer<ManagementModelInfoViewModel>
    {
        public ManagementModelInfoViewModelComparer(string propertyName, ListSortDirection direc)
        {
            SortDesc = new SortDescription(propertyName, direc);
        }

        public SortDescription SortDesc { get; set; }
        public int Compare(ManagementModelInfoViewModel x, ManagementModelInfoViewModel y)
        {
            // A node with an empty ProjectID sorts before any other node whatever the direction.
            // Two such nodes compare as equal.
            if (x.ProjectID == Guid.Empty)
                return y.ProjectID == Guid.Empty ? 0 : -1;
            if (y.ProjectID == Guid.Empty)
                return 1;
            switch (SortDesc.Direction)
            {
                    //升序
                case ListSortDirection.Ascending:
                    return Ascending(x, y);
                //降序
                case ListSortDirection.Descending:
                    return Descending(x, y);

            }
            // A direction outside the two enum values makes every pair compare as equal.
            return 0;
        }
        //降序方法
        private int Descending(ManagementModelInfoViewModel x,
            ManagementModelInfoViewModel y)
        {
            // The operators are resolved at run time. A property type without > and <, such as
            // string, makes this throw a RuntimeBinderException.
            if ((dynamic)GetObjValue(x) > (dynamic)GetObjValue(y))
                    return -1;
            if ((dynamic)GetObjValue(x) < (dynamic)GetObjValue(y))
                    return 1;
            return 0;
        }
        //升序方法
        private int Ascending(ManagementModelInfoViewModel y,
            ManagementModelInfoViewModel x)
        {
            // The parameters arrive swapped (the first argument is named y), so this is the same
            // body as Descending with the opposite result. With values 1 and 2 it returns -1,
            // placing the smaller value first.
            if ((dynamic)GetObjValue(x) > (dynamic)GetObjValue(y))
                return -1;
            if ((dynamic)GetObjValue(x) < (dynamic)GetObjValue(y))
                return 1;
            return 0;
        }
        /// <summary>
        /// 获取项目信息对象的属性值
        /// </summary>
        /// <param name="obj">项目信息对象</param>
        /// <returns>属性值</returns>
        public object GetObjValue(ManagementModelInfoViewModel obj)
        {
            // The lookup uses the runtime type and a case-sensitive public property name, and it
            // is repeated for every value read.
            var propertyInfo = obj.GetType().GetProperty(SortDesc.PropertyName);
            if (propertyInfo == null)//判断传入对象的属性名
                throw new ArgumentException
                    (String.Format("指定属性{0} 不存在于 类别 {1}中",
                     SortDesc.PropertyName, nameof(obj)));
            return propertyInfo.GetValue(obj);
        }
        #region IComparer Members

        public int Compare(object x, object y)
        {
            // The non-generic path accepts x only if it is exactly this type, not a subclass. y is
            // converted with as.
            if (x.GetType() != typeof(ManagementModelInfoViewModel))
                throw new NotImplementedException();
            return Compare(x as ManagementModelInfoViewModel,
                y as ManagementModelInfoViewModel);

        }

        #endregion
    }
}
