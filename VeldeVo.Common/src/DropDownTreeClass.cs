/*
 * Supplies the children of one parent node in a tree, read either from a DataTable or from a list
 * of objects whose properties are found by reflection. The three column-name fields choose which
 * column or property holds the node id, the parent id and the display name; constructors set the
 * source and may replace those names. GetChildCategory dispatches to the table path when a table
 * is set, otherwise to the list path. Both paths return a dictionary from node id to node name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using VeldeVo.Common.Interface;

namespace VeldeVo.Common
{
    public class DropDownTreeClass : IDropDownTree, IDisposable
    {
        private DataTable _dt;

        public DataTable dt
        {
            get { return _dt; }
            set { _dt = value; }
        }

        private List<object> _list;

        public List<object> list
        {
            get { return _list; }
            set { _list = value; }
        }

        /// <summary>
        /// 节点id列名称
        /// </summary>
        public string NodeIDColName = "ClassID";

        /// <summary>
        /// 父节点id列名
        /// </summary>
        public string ParentIDColName = "ParentID";

        /// <summary>
        /// 节点名称列名
        /// </summary>
        public string NodeNameColName = "ClassName";


        /// <summary>
        /// 实例化树图对象,只能    在同一个实例化中只能用相同的结构
        /// </summary>
        /// <param name="TreeTable">节点存储表</param>
        public DropDownTreeClass(DataTable TreeTable)
        {
            _dt = TreeTable;
        }

        /// <summary>
        /// 实例化树图对象
        /// </summary>
        /// <param name="TreeTable">节点存储表</param>
        /// <param name="nodeIDColName">节点id列名</param>
        /// <param name="parentIDColName">父节点id列名</param>
        /// <param name="nodeNameColName">节点名称列名</param>
        public DropDownTreeClass(DataTable TreeTable, string nodeIDColName, string parentIDColName, string nodeNameColName)
        {
            _dt = TreeTable;
            NodeIDColName = nodeIDColName;
            ParentIDColName = parentIDColName;
            NodeNameColName = nodeNameColName;
        }


        public DropDownTreeClass(List<object> treelist)
        {
            _list = treelist;
        }
        public DropDownTreeClass(List<object> treelist, string nodeIDColName, string parentIDColName, string nodeNameColName)
        {
            _list = treelist;
            NodeIDColName = nodeIDColName;
            ParentIDColName = parentIDColName;
            NodeNameColName = nodeNameColName;
        }
        /// <summary>
        /// Each read builds a new DropDownTree around this instance.
        /// </summary>
        public DropDownTree DropDownTree
        {
            get { return new DropDownTree(this); }
        } 
        /// <summary>
        /// When both sources are set the table wins and the list is ignored; with neither set the
        /// result is null.
        /// </summary>
        public Dictionary<string, string> GetChildCategory(string parentID)
        {
            if (_dt != null)
            {
                return GetChildCategoryFromTable(parentID);
            }
            if (_list != null)
            {
                return GetChildCategoryFromList(parentID);
            }
            return null;
        }
        public Dictionary<string, string> GetChildCategoryFromTable(string parentID)
        {
            if (_dt == null) return null;
            // parentID is placed into the filter as written, so "5" yields "ParentID=5" with the
            // default column name.
            string select = ParentIDColName + "=" + parentID + "";

            // A null or empty parentID selects root rows, whose parent is either null or 0.
            if (string.IsNullOrEmpty(parentID))
            { select = "" + ParentIDColName + " is null or " + ParentIDColName + "=0"; }

            // The sort needs an OrderID column in the table whatever the column-name fields say;
            // rows come back with the highest OrderID first.
            DataRow[] rows = _dt.Select(select, "OrderID desc");

            // No matching rows yields null, not an empty dictionary.
            if (rows != null && rows.Length > 0)
            {
                Dictionary<string, string> tree = new Dictionary<string, string>();
                for (int i = 0; i < rows.Length; i++)
                {
                    // A node id that appears twice makes Dictionary.Add throw ArgumentException.
                    tree.Add(rows[i][NodeIDColName].ToString(), rows[i][NodeNameColName].ToString());
                }
                return tree;
            }
            return null;
        }


        public Dictionary<string, string> GetChildCategoryFromList(string parentID)
        {
            if (list == null || list.Count == 0)
            {
                return null;
            }
            // Properties are looked up on the first element's type only, so every element is
            // expected to have that type.
            PropertyInfo[] p = this.list[0].GetType().GetProperties();
            var NodeIDattr = Array.Find<PropertyInfo>(p, attr => attr.Name == NodeIDColName);
            var ParentIDattr = Array.Find<PropertyInfo>(p, attr => attr.Name == ParentIDColName);
            var NodeNameattr = Array.Find<PropertyInfo>(p, attr => attr.Name == NodeNameColName);

            // If any of the three names is missing from that type, the whole lookup returns null.
            if (NodeIDattr == null || ParentIDattr == null || NodeNameattr == null)
            {
                return null;
            }
            Dictionary<string, string> classlist = new Dictionary<string, string>();
            // A blank parentID is matched as "0", the same value that null or DBNull parents are
            // mapped to below, so both kinds of root parent are found.
            if (string.IsNullOrEmpty(parentID))
            {
                parentID = "0";
            }

             list.ForEach(delegate(object obj)
            {
                object nodeId = NodeIDattr.GetValue(obj, BindingFlags.GetProperty, null, null, null);
                object parentId = ParentIDattr.GetValue(obj, BindingFlags.GetProperty, null, null, null);
                object nodeName = NodeNameattr.GetValue(obj, BindingFlags.GetProperty, null, null, null);
                if (parentId == null || System.Convert.IsDBNull(parentId))
                {
                    parentId = "0";
                }
                // The comparison uses string form, so an int parent id of 0 matches "0". Unlike
                // the table path, no match yields an empty dictionary, and items keep list order.
                if (parentId.ToString()==parentID)
                {
                    classlist.Add(nodeId.ToString(), nodeName.ToString());

                   
                }
             });
            return classlist;
            
        }
        public void Dispose()
        {
            
        }
    }
}
