/*
 * Converts objects, DataTables and lists to and from JSON with JavaScriptSerializer, and builds
 * tree node lists with id, text, attributes and state keys from flat lists. Each serializer
 * created here copies MaxJsonLength and RecursionLimit from the jsonSerialization config section
 * when that section exists. On output, the serializer's \/Date(ms)\/ tokens are rewritten by
 * GetDatetimeString into local "yyyy-MM-dd HH:mm:ss" text. On input, GetDatetimeJson turns that
 * text back into \/Date tokens before deserializing, and the Transform helpers then mark DateTime
 * properties as local. Item properties are read by name through GetPropertyValue, and synchronous
 * trees are built by recursing through GetChildrenJsonList.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common.Ext;
using System.Web.Script.Serialization;
using System.Text.RegularExpressions;
using System.Data;
using System.Reflection;
using System.Web.Configuration;
using System.Configuration;
using System.Web;

namespace VeldeVo.Common.Helper
{
    public static class JsonHelper
    {

        /// <summary>
        /// Serializes any object and returns date values as readable local text. A null object, or
        /// one whose ToString is empty, gives an empty string rather than "null".
        /// </summary>
        public static string ToJson(this object obj)
        {
            if (obj == null || string.IsNullOrEmpty(obj.ToString()))
            {
                return string.Empty;
            }

            JavaScriptSerializer jser = new JavaScriptSerializer();

            //修改序列化字符串的大小限制
            ScriptingJsonSerializationSection ss = ConfigurationManager.GetSection("system.web.extensions/scripting/webServices/jsonSerialization") as ScriptingJsonSerializationSection;
            // When the section is absent, the serializer keeps its built-in defaults, so large
            // payloads can fail to serialize.
            if (ss != null)
            {
                jser.MaxJsonLength = ss.MaxJsonLength;
                jser.RecursionLimit = ss.RecursionLimit;
            }


            string result = string.Empty;

            // This is an exact type match, so a type derived from DataTable goes through the
            // general branch. A DataTable is first flattened to a list of row dictionaries because
            // the serializer cannot walk a DataTable directly.
            if (obj.GetType().Equals(typeof(DataTable)))
            {
                DataTable _dt = (DataTable)obj;
                result = jser.Serialize(_dt.ToJsonDic());
            }
            else
            {
                result = jser.Serialize(obj);
            }


            //处理日期格式LOCAL
            string s = @"\\/Date\((-?\d+)(-\d+)?\)\\/";
            MatchEvaluator evaltor = new MatchEvaluator(GetDatetimeString);
            Regex regNumber = new Regex(s);
            // Each \/Date(ms)\/ token, with or without a signed offset suffix, is replaced inside
            // its quotes. For example \/Date(86400000)\/ becomes one day after the epoch, shown in
            // local time.
            result = regNumber.Replace(result, evaltor);

            return result;
        }

        /// <summary>
        /// Same output as ToJson, then URL-encoded so the JSON can travel in a query string.
        /// FromJsonUrlDecode reverses this.
        /// </summary>
        public static string ToJsonUrlEncode(this object obj)
        {
            if (obj == null || string.IsNullOrEmpty(obj.ToString()))
            {
                return string.Empty;
            }

            JavaScriptSerializer jser = new JavaScriptSerializer();

            //修改序列化字符串的大小限制
            ScriptingJsonSerializationSection ss = ConfigurationManager.GetSection("system.web.extensions/scripting/webServices/jsonSerialization") as ScriptingJsonSerializationSection;
            if (ss != null)
            {
                jser.MaxJsonLength = ss.MaxJsonLength;
                jser.RecursionLimit = ss.RecursionLimit;
            }


            string result = string.Empty;

            if (obj.GetType().Equals(typeof(DataTable)))
            {
                DataTable _dt = (DataTable)obj;
                result = jser.Serialize(_dt.ToJsonDic());
            }
            else
            {
                result = jser.Serialize(obj);
            }


            //处理日期格式LOCAL
            string s = @"\\/Date\((-?\d+)(-\d+)?\)\\/";
            MatchEvaluator evaltor = new MatchEvaluator(GetDatetimeString);
            Regex regNumber = new Regex(s);
            result = regNumber.Replace(result, evaltor);

            // Encoding comes last so the date rewrite still sees the raw \/Date tokens.
            result = HttpUtility.UrlEncode(result);

            return result;
        }


        /// <summary>
        /// Builds tree JSON through mJsonResult.Load. colnames overrides the four default property
        /// names only when exactly four are passed, and an empty entry keeps its default. With
        /// containroot false, r.children is serialized instead of the list Load returns.
        /// </summary>
        public static string ToTreeJson<T>(this List<T> objs, object rootid, bool containroot, params string[] colnames)
        {

            mJsonResult r = new mJsonResult();

            string _ItemID = "ItemID";
            string _ParentID = "ParentID";
            string _ItemPath = "ItemPath";
            string _ItemName = "ItemName";

            // Any other count, including none, leaves all four defaults in place.
            if (colnames.Length == 4)
            {
                if (!string.IsNullOrEmpty(colnames[0]))
                {
                    _ItemID = colnames[0];
                }

                if (!string.IsNullOrEmpty(colnames[1]))
                {
                    _ParentID = colnames[1];
                }

                if (!string.IsNullOrEmpty(colnames[2]))
                {
                    _ItemPath = colnames[2];
                }

                if (!string.IsNullOrEmpty(colnames[3]))
                {
                    _ItemName = colnames[3];
                }
            }


            JavaScriptSerializer jser = new JavaScriptSerializer();
            //修改序列化字符串的大小限制
            ScriptingJsonSerializationSection ss = ConfigurationManager.GetSection("system.web.extensions/scripting/webServices/jsonSerialization") as ScriptingJsonSerializationSection;
            if (ss != null)
            {
                jser.MaxJsonLength = ss.MaxJsonLength;
                jser.RecursionLimit = ss.RecursionLimit;
            }
            List<mJsonResult> rrr = r.Load(objs, rootid, _ItemID, _ParentID, _ItemPath, _ItemName);
            string rs = string.Empty;
            if (containroot)
            {
                rs = jser.Serialize(rrr);
            }
            else
            {
                rs = jser.Serialize(r.children);
            }

            // Unlike ToJson, this pattern has no optional minus sign, so only non-negative
            // millisecond values are rewritten into date text.
            string s = @"\\/Date\((\d+)(-\d+)?\)\\/";
            MatchEvaluator evaltor = new MatchEvaluator(GetDatetimeString);
            Regex regNumber = new Regex(s);
            rs = regNumber.Replace(rs, evaltor);
            return rs;
        }

        /// <summary>
        /// Lets mJsonResult.Load build nodes from the named id and text properties, then serializes
        /// them through ToJson, so dates come out as local text.
        /// </summary>
        public static string ToTreeJson<T>(this List<T> objs, string idname, string textname)
        {
            mJsonResult r = new mJsonResult();
            List<mJsonResult> rrr = r.Load<T>(objs, idname, textname);
            return rrr.ToJson();
        }

        /// <summary>
        /// 列表转树json(同步加载树)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">数据集合</param>
        /// <param name="IDField">id字段</param>
        /// <param name="parentIDField">父级节点字段</param>
        /// <param name="treeIDField">树节点id字段</param>
        /// <param name="treeTextField">树节点文本字段</param>
        /// <param name="treeAttributeFileds">树节点属性字段</param>
        /// <returns></returns>
        public static string ToTreeJson<T>(this List<T> list, string IDField, string parentIDField, string treeIDField, string treeTextField, params string[] treeAttributeFileds)
        {
            // Passing a null parent makes GetChildrenJsonList start from the items whose parent
            // matches no item, and it nests every descendant below them.
            if (list == null || list.Count == 0) { return string.Empty; }

            return GetChildrenJsonList(null, list, IDField, parentIDField, treeIDField, treeTextField, treeAttributeFileds).ToJson();
        }

        /// <summary>
        /// 列表转异步树json
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="treeIDField"></param>
        /// <param name="treeTextField"></param>
        /// <param name="treeAttributeFileds"></param>
        /// <returns></returns>
        public static string ToAsyncTreeJson<T>(this List<T> list, string treeIDField, string treeTextField, params string[] treeAttributeFileds)
        {
            // Produces one flat level of nodes with no children key, for trees that load each
            // level on demand.
            if (list == null || list.Count == 0) { return string.Empty; }
            List<Dictionary<string, object>> jsonList = new List<Dictionary<string, object>>();
            list.ForEach((obj) =>
            {
                Dictionary<string, object> node = new Dictionary<string, object>();
                node.Add("id", obj.GetPropertyValue(treeIDField));
                node.Add("text", obj.GetPropertyValue(treeTextField));
                // A repeated attribute name throws from Dictionary.Add, which fails the whole
                // call.
                if (treeAttributeFileds != null && treeAttributeFileds.Length > 0)
                {
                    Dictionary<string, object> attr = new Dictionary<string, object>();
                    foreach (string attrName in treeAttributeFileds)
                    {
                        attr.Add(attrName, obj.GetPropertyValue(attrName));
                    }
                    node.Add("attributes", attr);
                }
                object state = obj.GetPropertyValue("state");
                // A null state value gives "closed", so every node with no state of its own can be
                // expanded.
                node.Add("state", state == null ? "closed" : state.ToString());
                jsonList.Add(node);
            });
            return jsonList.ToJson();
        }

        /// <summary>
        /// 列表转异步树
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="treeIDField"></param>
        /// <param name="treeTextField"></param>
        /// <param name="treeAttributeFileds"></param>
        /// <returns></returns>
        public static List<Dictionary<string, object>> ToAsyncTree<T>(this List<T> list, string treeIDField, string treeTextField, params string[] treeAttributeFileds)
        {
            // Builds the same node list as ToAsyncTreeJson but returns it unserialized. An empty
            // or null input gives null here, where the JSON version gives an empty string.
            if (list == null || list.Count == 0) { return null; }
            List<Dictionary<string, object>> jsonList = new List<Dictionary<string, object>>();
            list.ForEach((obj) =>
            {
                Dictionary<string, object> node = new Dictionary<string, object>();
                node.Add("id", obj.GetPropertyValue(treeIDField));
                node.Add("text", obj.GetPropertyValue(treeTextField));
                if (treeAttributeFileds != null && treeAttributeFileds.Length > 0)
                {
                    Dictionary<string, object> attr = new Dictionary<string, object>();
                    foreach (string attrName in treeAttributeFileds)
                    {
                        attr.Add(attrName, obj.GetPropertyValue(attrName));
                    }
                    node.Add("attributes", attr);
                }
                object state = obj.GetPropertyValue("state");
                node.Add("state", state == null ? "closed" : state.ToString());
                jsonList.Add(node);
            });
            return jsonList;
        }



        /// <summary>
        /// Deserializes to T after turning "yyyy-MM-dd HH:mm:ss" text back into the serializer's
        /// date token form. Any failure is logged and swallowed, so callers get default(T) instead
        /// of an exception.
        /// </summary>
        public static T FromJson<T>(string sJasonData) where T : new()
        {
            //处理日期格式
            string str = @"(\d{4}-\d{2}-\d{2}\s\d{2}:\d{2}:\d{2})";
            MatchEvaluator evaltor = new MatchEvaluator(GetDatetimeJson);
            Regex reg = new Regex(str);
            // The pattern matches that shape anywhere in the input, including inside ordinary
            // string values, and those values become date tokens too.
            string result = reg.Replace(sJasonData, evaltor);

            JavaScriptSerializer jser = new JavaScriptSerializer();
            //修改序列化字符串的大小限制
            ScriptingJsonSerializationSection ss = ConfigurationManager.GetSection("system.web.extensions/scripting/webServices/jsonSerialization") as ScriptingJsonSerializationSection;
            if (ss != null)
            {
                jser.MaxJsonLength = ss.MaxJsonLength;
                jser.RecursionLimit = ss.RecursionLimit;
            }
            try
            {
                // TransformDateToLocal runs inside the try, so reflection errors there are logged
                // the same way.
                return TransformDateToLocal(jser.Deserialize<T>(result));
            }
            catch (Exception ex)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(JsonHelper), "Exception in FromJson with info:{0}", ex);
                return default(T);
            }

        }

        /// <summary>
        /// Reverses ToJsonUrlEncode. The input is URL-decoded before the date rewrite so that
        /// encoded spaces and colons in date text can match.
        /// </summary>
        public static T FromJsonUrlDecode<T>(string sJasonData)
        {

            sJasonData = HttpUtility.UrlDecode(sJasonData);
            //处理日期格式
            string str = @"(\d{4}-\d{2}-\d{2}\s\d{2}:\d{2}:\d{2})";
            MatchEvaluator evaltor = new MatchEvaluator(GetDatetimeJson);
            Regex reg = new Regex(str);
            string result = reg.Replace(sJasonData, evaltor);

            JavaScriptSerializer jser = new JavaScriptSerializer();
            //修改序列化字符串的大小限制
            ScriptingJsonSerializationSection ss = ConfigurationManager.GetSection("system.web.extensions/scripting/webServices/jsonSerialization") as ScriptingJsonSerializationSection;
            if (ss != null)
            {
                jser.MaxJsonLength = ss.MaxJsonLength;
                jser.RecursionLimit = ss.RecursionLimit;
            }
            try
            {
                return TransformDateToLocal(jser.Deserialize<T>(result));
            }
            catch (Exception ex)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(JsonHelper), "Exception in FromJsonUrlDecode with info:{0}", ex);
                return default(T);
            }

        }

        /// <summary>
        /// The objs argument is never read and only fixes T, so this can be called as
        /// instance.FromJson(json). It is the only overload that can rebuild a DataTable.
        /// </summary>
        public static T FromJson<T>(this T objs, string sJasonData)
        {
            //处理日期格式
            string str = @"(\d{4}-\d{2}-\d{2}\s\d{2}:\d{2}:\d{2})";
            MatchEvaluator evaltor = new MatchEvaluator(GetDatetimeJson);
            Regex reg = new Regex(str);
            string result = reg.Replace(sJasonData, evaltor);

            JavaScriptSerializer jser = new JavaScriptSerializer();
            //修改序列化字符串的大小限制
            ScriptingJsonSerializationSection ss = ConfigurationManager.GetSection("system.web.extensions/scripting/webServices/jsonSerialization") as ScriptingJsonSerializationSection;
            if (ss != null)
            {
                jser.MaxJsonLength = ss.MaxJsonLength;
                jser.RecursionLimit = ss.RecursionLimit;
            }
            try
            {
                if (typeof(T) == typeof(DataTable))
                {
                    // The JSON is expected to be an array of objects, as ToJson writes for a
                    // DataTable. Each element is cast to a dictionary, so an element that is not
                    // an object throws and is caught below.
                    List<Object> list = jser.Deserialize<List<Object>>(result);
                    DataTable dt = null;
                    DataRow dr = null;
                    // An empty array returns a null table, not an empty one.
                    if (list.Count > 0)
                    {
                        dt = new DataTable();
                        foreach (Dictionary<string, Object> dic in list)
                        {
                            // Column types come from the first row's values; a null value there
                            // gives an object column, and later rows with keys that are not first-row
                            // columns throw in the row assignment.
                            if (dt.Columns.Count == 0) { foreach (string item in dic.Keys) { dt.Columns.Add(item, dic[item] == null ? typeof(object) : dic[item].GetType()); } }

                            dr = dt.NewRow();
                            // JSON nulls are stored as DBNull because DataRow cells do not hold a
                            // plain null.
                            foreach (string key in dic.Keys) { dr[key] = dic[key] ?? DBNull.Value; }
                            dt.Rows.Add(dr);
                        }
                    }

                    // The date properties of a DataTable are not passed through
                    // TransformDateToLocal.
                    return (T)(object)dt;
                }
                else
                {
                    return TransformDateToLocal(jser.Deserialize<T>(result));
                }
            }
            catch (Exception ex)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(JsonHelper), "Exception in FromJson with info:{0}", ex);
                return default(T);
            }

        }

        /// <summary>
        /// 转换Json串为对象(序列化时不会去修改日期值的格式化)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sJasonData"></param>
        /// <returns></returns>
        public static T FromJsonWithoutDateFormat<T>(string sJasonData)
        {
            JavaScriptSerializer jser = new JavaScriptSerializer();
            //修改序列化字符串的大小限制
            ScriptingJsonSerializationSection ss = ConfigurationManager.GetSection("system.web.extensions/scripting/webServices/jsonSerialization") as ScriptingJsonSerializationSection;
            if (ss != null)
            {
                jser.MaxJsonLength = ss.MaxJsonLength;
                jser.RecursionLimit = ss.RecursionLimit;
            }
            try
            {
                return TransformUtcDateToLocal(jser.Deserialize<T>(sJasonData));
            }
            catch (Exception ex)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(JsonHelper), "Exception in FromJsonWithoutDateFormat with info:{0}", ex);
                return default(T);
            }
        }


        #region DataTable和List<Dictionary<string, object>>互转


        /// <summary>
        /// Flattens a DataTable into one dictionary per row, keyed by column name. A null table
        /// gives an empty list.
        /// </summary>
        public static List<Dictionary<string, object>> ToJsonDic(this DataTable dt)
        {
            List<Dictionary<string, object>> r = new List<Dictionary<string, object>>();

            if (dt == null) { return r; }

            foreach (DataRow dr in dt.Rows)
            {
                Dictionary<string, object> rr = new Dictionary<string, object>();
                foreach (DataColumn dc in dt.Columns)
                {
                    // DBNull becomes an empty string, so a null cell serializes as "" and not as
                    // null.
                    rr.Add(dc.ColumnName, dr[dc] == DBNull.Value ? string.Empty : dr[dc]);
                }

                r.Add(rr);
            }

            return r;
        }

        /// <summary>
        /// 集合转Dictionary
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourcelist"></param>
        /// <returns></returns>
        public static List<Dictionary<string, object>> ToJsonDic<T>(this List<T> sourcelist, params string[] displayattrs)
        {

            List<Dictionary<string, object>> r = new List<Dictionary<string, object>>();

            foreach (T obj in sourcelist)
            {
                Dictionary<string, object> d = new Dictionary<string, object>();

                Type instanceType = obj.GetType();
                instanceType.GetConstructor(Type.EmptyTypes);

                #region 获取类型的属性
                PropertyInfo[] propertys ;

                if (displayattrs != null && displayattrs.Length > 0)
                {
                    // The filter runs over the type's properties, so a name in displayattrs that
                    // no property has is ignored, and a repeated name still yields one entry.
                    propertys = Array.FindAll(instanceType.GetProperties(), pty => Array.IndexOf(displayattrs, pty.Name) != -1);
                }
                else
                {
                    propertys = instanceType.GetProperties();
                }

                foreach (PropertyInfo property in propertys)
                {
                    object propertyValue = property.GetValue(obj, BindingFlags.GetProperty, null, null, null);
                    d.Add(property.Name, propertyValue);
                }
                #endregion

                r.Add(d);
            }

            return r;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Match evaluator for the serializer's date tokens. Group 1 holds signed milliseconds
        /// since the Unix epoch, and the optional offset in group 2 is ignored.
        /// </summary>
        private static string GetDatetimeString(Match m)
        {
            string result = "";

            try
            {
                DateTime dt1970 = new DateTime(1970, 1, 1);
                dt1970 = dt1970.AddMilliseconds(long.Parse(m.Groups[1].Value));
                // The epoch value has unspecified kind, which ToLocalTime treats as UTC. The
                // result is therefore shifted by the machine's time zone offset.
                dt1970 = dt1970.ToLocalTime();
                result = dt1970.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch
            {

            }

            // A value that cannot be parsed or added yields an empty string, which replaces the
            // whole token.
            return result;
        }

        /// <summary>
        /// Match evaluator that reverses GetDatetimeString. The date text is parsed with current
        /// culture settings and measured in milliseconds from the epoch. For example, text one day
        /// after the epoch becomes \/Date(86400000-0700)\/. A parse failure replaces the matched
        /// text with an empty string.
        /// </summary>
        private static string GetDatetimeJson(Match m)
        {
            string result = "";

            try
            {
                TimeSpan ts = DateTime.Parse(m.Groups[1].Value) - DateTime.Parse("1970-01-01");

                result = string.Format("\\/Date({0}-0700)\\/", ts.TotalMilliseconds);
            }
            catch
            {

            }

            return result;
        }

        /// <summary>
        /// Only properties declared on the static type T are touched, and only of type DateTime,
        /// not DateTime?. The value is kept as it is but relabeled as local. It goes through
        /// ToString and TryParse, so any fraction of a second is dropped.
        /// </summary>
        private static T TransformDateToLocal<T>(T obj)
        {
            var properties = typeof(T).GetProperties();
            foreach (var prop in properties)
            {
                var propName = prop.Name;
                if (prop.CanRead && prop.CanWrite && prop.PropertyType == typeof(DateTime))
                {
                    //Convert to Local Datetime
                    DateTime dateTime;
                    object objDateValue = prop.GetValue(obj, BindingFlags.GetProperty, null, null, null);
                    // The null and DBNull checks cannot fail for a boxed DateTime. TryParse guards
                    // against a ToString form that does not parse back.
                    if (objDateValue != null && objDateValue != DBNull.Value && DateTime.TryParse(objDateValue.ToString(), out dateTime))
                    {
                        prop.SetValue(obj, DateTime.SpecifyKind(dateTime, DateTimeKind.Local), BindingFlags.SetProperty, null, null, null);
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Shifts readable and writable DateTime properties declared on T from UTC to local time;
        /// values that are not UTC keep their clock value and are marked local.
        /// </summary>
        private static T TransformUtcDateToLocal<T>(T obj)
        {
            foreach (var prop in typeof(T).GetProperties())
            {
                if (prop.CanRead && prop.CanWrite && prop.PropertyType == typeof(DateTime))
                {
                    // A null obj makes GetValue throw. Its callers catch this and return
                    // default(T).
                    DateTime dateTime = (DateTime)prop.GetValue(obj, null);
                    prop.SetValue(obj, dateTime.Kind == DateTimeKind.Utc ? dateTime.ToLocalTime() : DateTime.SpecifyKind(dateTime, DateTimeKind.Local), null);
                }
            }
            return obj;
        }

        /// <summary>
        /// Returns nodes for the children of parentID, each with its own children filled in
        /// recursively. A null parentID selects the top level instead. IDs and parent values are
        /// compared as lowercase strings, so 5 and "5" match, and so do "A" and "a".
        /// </summary>
        public static List<Dictionary<string, object>> GetChildrenJsonList<T>(object parentID, List<T> list, string IDField, string parentIDField, string treeIDField, string treeTextField, params string[] treeAttributeFileds)
        {
            List<Dictionary<string, object>> jsonList = new List<Dictionary<string, object>>();
            List<T> childrenList = null;
            if (parentID == null)
            {
                childrenList = new List<T>();
                // An item is top level when its parent value is null or matches no item's ID. An
                // orphan whose parent is missing from the list is therefore shown as a root.
                list.ForEach((obj) =>
                {
                    //没有父 
                    T parentObj = list.Find((o) =>
                    {
                        object parent = obj.GetPropertyValue(parentIDField);
                        object current = o.GetPropertyValue(IDField);

                        if (parent == null || current == null)
                        {
                            return false;
                        }

                        return parent.ToString().ToLower() == current.ToString().ToLower();
                    });
                    if (parentObj == null)
                    {
                        childrenList.Add(obj);
                    }
                });
            }
            else
            {
                childrenList = list.FindAll((o) =>
                {
                    // Items with a null parent value are never children of any node.
                    return o.GetPropertyValue(parentIDField) == null ? false : o.GetPropertyValue(parentIDField).ToString().ToLower() == parentID.ToString().ToLower();
                });
            }
            if (childrenList == null || childrenList.Count == 0) { return jsonList; }
            childrenList.ForEach((obj) =>
            {
                Dictionary<string, object> row = new Dictionary<string, object>();
                row.Add("id", obj.GetPropertyValue(treeIDField));
                row.Add("text", obj.GetPropertyValue(treeTextField));
                if (treeAttributeFileds != null && treeAttributeFileds.Length > 0)
                {
                    Dictionary<string, object> attr = new Dictionary<string, object>();
                    foreach (string attrName in treeAttributeFileds)
                    {
                        attr.Add(attrName, obj.GetPropertyValue(attrName));
                    }
                    row.Add("attributes", attr);
                }
                // Each recursive call rescans the whole list for matches, so every node costs one
                // full pass.
                List<Dictionary<string, object>> children = GetChildrenJsonList(obj.GetPropertyValue(IDField), list, IDField, parentIDField, treeIDField, treeTextField, treeAttributeFileds);
                row.Add("children", children);
                object state = obj.GetPropertyValue("state");
                // A leaf always gets an empty state, even if it has a state property. A branch
                // uses its own state, or "open" when it has none, so synchronous trees show
                // expanded by default.
                if (children == null || children.Count == 0)
                {
                    row.Add("state", string.Empty);
                }
                else if (state != null)
                {
                    row.Add("state", state.ToString());
                }
                else
                {
                    row.Add("state", "open");
                }
                jsonList.Add(row);
            });
            return jsonList;
        }
        #endregion
    }
}
