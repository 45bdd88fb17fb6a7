/*
 * Result object for table and tree views: it holds total, success, msg, obj and rows, and id, text
 * and children for tree nodes. The first Load builds a tree from a flat list by reflection, using
 * an id, a parent-id, a path and a text property. The second Load turns a flat list into plain id
 * and text nodes.
 */
using System;
using System.Collections.Generic;

namespace VeldeVo.Common.Helper
{
    /// <summary>
    /// 用于bootstrap table tree 加载数据
    /// </summary>
    public class mJsonResult
    {
        /// <summary>
        /// Only this constructor sets rows and children. The (id, text) constructor leaves them
        /// null, so the tree Load creates children when it needs them.
        /// </summary>
        public mJsonResult()
        {
            this.total = 0;
            this.success = false;
            this.msg = string.Empty;
            this.rows = new List<object>();
            children = new List<mJsonResult>();
        }

        public mJsonResult(string _id, string _text)
        {
            this.id = _id;
            this.text = _text;
        }

        /// <summary>
        /// Gets Total
        /// </summary>

        public int total { get; set; }


        /// <summary>
        /// Gets IsSuccess
        /// </summary>

        public bool success { get; set; }


        /// <summary>
        /// Gets M 消息
        /// </summary>

        public string msg { get; set; }


        /// <summary>
        /// Gets or sets OJ
        /// </summary>

        public object obj { get; set; }


        /// <summary>
        /// Gets D
        /// </summary>

        public object rows { get; set; }

        public string id { get; set; }


        public string text { get; set; }


        public List<mJsonResult> children { get; set; }

        /// <summary>
        /// Makes this node the node for rootid and returns it in a one-item list. An item whose id
        /// matches rootid gives this node its text, and each item whose parent id matches becomes a
        /// child loaded the same way. Example: root "1", item A with id "2", parent "1" and path
        /// "1,2". A's child is loaded from the items whose path contains "1,2", such as "1,2" and
        /// "1,2,5". In that call A sets the child's text and item 5, whose parent is "2", becomes a
        /// grandchild.
        /// </summary>
        public List<mJsonResult> Load<T2>(List<T2> objs, object rootid, string idname, string parentidname, string pathname, string textname)
        {
            // Only a top-level empty list gets here, since a recursive call's list always holds
            // the child's own item, whose path contains itself.
            if (objs.Count == 0) return null;
            if (rootid != null) this.id = rootid.ToString();
            System.Reflection.PropertyInfo idattr = null;
            System.Reflection.PropertyInfo parentidattr = null;
            System.Reflection.PropertyInfo textattr = null;
            System.Reflection.PropertyInfo pathattr = null;
            objs.ForEach(t2obj =>
            {
                // The properties are found on the first item and reused, so all items must share
                // that runtime type. A name with no matching property leaves the variable null,
                // and GetValue on it throws once that line is reached.
                if (idattr == null) idattr = Array.Find(t2obj.GetType().GetProperties(), attr => attr.Name == idname);
                if (parentidattr == null) parentidattr = Array.Find(t2obj.GetType().GetProperties(), attr => attr.Name == parentidname);
                if (textattr == null) textattr = Array.Find(t2obj.GetType().GetProperties(), attr => attr.Name == textname);
                if (pathattr == null) pathattr = Array.Find(t2obj.GetType().GetProperties(), attr => attr.Name == pathname);
                var id = idattr.GetValue(t2obj, System.Reflection.BindingFlags.GetProperty, null, null, null);
                var parentid = parentidattr.GetValue(t2obj, System.Reflection.BindingFlags.GetProperty, null, null, null);
                // Ids are compared as lower-case strings, so "ABC" matches "abc".
                if (rootid != null && (id.ToString().ToLower() == rootid.ToString().ToLower()))//找到了root
                {
                    this.text = textattr.GetValue(t2obj, System.Reflection.BindingFlags.GetProperty, null, null, null).ToString();
                }
                else if ((parentid == rootid) || (rootid != null && parentid != null && (parentid.ToString().ToLower() == rootid.ToString().ToLower())))
                {
                    string childpathstr = pathattr.GetValue(t2obj, System.Reflection.BindingFlags.GetProperty, null, null, null).ToString();
                    if (this.children == null) this.children = new List<mJsonResult>();
                    mJsonResult result_child = new mJsonResult();
                    var newnine = objs.FindAll(t2obj2 => { return pathattr.GetValue(t2obj2, System.Reflection.BindingFlags.GetProperty, null, null, null).ToString().IndexOf(childpathstr) > -1; });
                    result_child.Load(newnine, idattr.GetValue(t2obj, System.Reflection.BindingFlags.GetProperty, null, null, null), idname, parentidname, pathname, textname);
                    this.children.Add(result_child);
                }
            });
            return new List<mJsonResult>() { this };
        }
        /// <summary>
        /// Easyui grid
        /// </summary>
        /// <typeparam name="T2"></typeparam>
        /// <param name="objs"></param>
        /// <param name="idname"></param>
        /// <param name="textname"></param>
        /// <returns></returns>
        public List<mJsonResult> Load<T2>(List<T2> objs, string idname, string textname)
        {
            // An empty list gives an empty result. Each item becomes a node built from the
            // ToString of the two named properties, so a null value throws. These nodes keep null
            // rows and children.
            System.Reflection.PropertyInfo idattr = null;
            System.Reflection.PropertyInfo textattr = null;
            var result = new List<mJsonResult>();
            objs.ForEach(t2obj =>
            {
                if (idattr == null) idattr = Array.Find(t2obj.GetType().GetProperties(), attr => attr.Name == idname);
                if (textattr == null) textattr = Array.Find(t2obj.GetType().GetProperties(), attr => attr.Name == textname);
                result.Add(new mJsonResult(idattr.GetValue(t2obj, System.Reflection.BindingFlags.GetProperty, null, null, null).ToString(), textattr.GetValue(t2obj, System.Reflection.BindingFlags.GetProperty, null, null, null).ToString()));
            });
            return result;
        }
    }
}
