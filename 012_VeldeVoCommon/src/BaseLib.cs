using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace VeldeVo.Common
{
    public static class BaseLib
    {
        /// <summary>
        /// 集合转DataTable：每个公共属性一列（列名同属性名），每项一行，空值写DBNull
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> list)
        {
            DataTable dt = new DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties();
            foreach (PropertyInfo p in props)
            {
                System.Type colType = System.Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                dt.Columns.Add(p.Name, colType);
            }
            foreach (T item in list)
            {
                DataRow dr = dt.NewRow();
                foreach (PropertyInfo p in props)
                {
                    dr[p.Name] = p.GetValue(item, null) ?? System.DBNull.Value;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
