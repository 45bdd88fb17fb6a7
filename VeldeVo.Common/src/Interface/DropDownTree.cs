/*
 * Fills a DropDownList or ListBox with a category tree, showing the hierarchy with box-drawing
 * characters in front of each name. An IDropDownTree supplies each level through GetChildCategory
 * as a dictionary of key to display text. BindToDropDownList walks the tree breadth-first with two
 * parallel queues, one of parent keys and one of their prefixes, and inserts each child just below
 * its parent. The shorter overloads pass an empty removeID, a null parent and autoDispose true, so
 * the source is disposed once the list is filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

namespace VeldeVo.Common.Interface
{
    public sealed class DropDownTree
    {
        /// <summary>
        /// Category source. It is disposed at the end of a bind when autoDispose is true, so a
        /// later bind on this instance calls a disposed source.
        /// </summary>
        private IDropDownTree _DropDownTree;
        public DropDownTree(IDropDownTree dropDownTree)
        {
            _DropDownTree = dropDownTree;
        }

        private string GetPreFix(bool isLast, bool hasChild, string parentString)
        {
            string result = string.Empty;
            // Top-level nodes have an empty parent string, so they get only "├" or "└" followed by
            // "┬" or "─".
            if (!string.IsNullOrEmpty(parentString))
            {
                parentString = parentString.Remove(parentString.Length - 1).Replace("├", "│").Replace("└", "　");
                result += parentString;
            }

            if (isLast)
            {
                result += "└";
            }
            else
            {
                result += "├";
            }

            if (hasChild)
            {
                result += "┬";
            }
            else
            {
                result += "─";
            }

            return result;
        }

        public void BindToDropDownList(DropDownList ddlGoodsType, string removeID, string parentID,bool autoDispose)
        {
            if (ddlGoodsType != null)
            {
                ListItem item = null;
                // Null or empty means the top level, which changes how insert positions are worked
                // out below.
                string currentCategoryID = parentID;
                string text = string.Empty;
                string parentString = string.Empty;
                bool isBreak = true;
                Queue<string> queueParentId = new Queue<string>();
                Queue<string> queueParentString = new Queue<string>();
                // Carries the insert index from one top-level item to the next; for deeper levels
                // it is recomputed from the parent's row.
                int position = 0;

                // Ends when the queue of parents with children runs empty, or when a parent
                // has no children and nothing else is queued (the break below).
                while (isBreak)
                {
                    int index = 1;
                    // A null or empty result means this parent has no children; the walk moves on
                    // to the next queued parent, or stops here if none is left.
                    var dic = _DropDownTree.GetChildCategory(currentCategoryID);
                    if (dic == null || dic.Count <= 0)
                    {
                        if (queueParentId.Count > 0)
                        {
                            currentCategoryID = queueParentId.Dequeue();
                            parentString = queueParentString.Dequeue();
                            continue;
                        }
                        break;
                    }
                    // removeID is dropped from the level where it appears and is never queued, so
                    // neither it nor its subtree enters the list.
                    if (!string.IsNullOrEmpty(removeID) && dic.ContainsKey(removeID))
                    {
                        dic.Remove(removeID);
                    }
                    //从下级分类开始看是否是最后一级；
                    foreach (var category in dic)
                    {
                        //判断当前分类是否还有下一级。
                        if (_DropDownTree.GetChildCategory(category.Key) != null)//有下级分类；
                        {
                            //将下级分类加入队列；
                            text = GetPreFix((index == dic.Count), true, parentString);
                            // Only nodes whose child lookup is not null are queued. An empty but
                            // non-null dictionary still gets the "┬" prefix and is queued, and the
                            // walk then moves on to the next queued parent.
                            item = new ListItem(text + category.Value, category.Key);
                            queueParentId.Enqueue(category.Key);
                            queueParentString.Enqueue(text);
                        }
                        else//无下级分类；
                        {
                            text = GetPreFix((index == dic.Count), false, parentString);
                            item = new ListItem(text + category.Value, category.Key);
                        }

                        // At the top level the index counts up from where it is. Into an empty
                        // list the first item goes at 0 and the next at 1 and 2. If the list
                        // already holds one entry, the first item goes at 1.
                        if (ddlGoodsType.Items.Count != 0)
                        {
                            if (string.IsNullOrEmpty(currentCategoryID))
                            {
                                position = position + 1;
                            }
                            else
                            {
                                // For a parent at row 3, its first child goes to row 4 and its
                                // second to row 5. Because each level is inserted just under its
                                // parent, later rows move down and the list ends up in tree order.
                                // FindByValue returns the first row with that value, so keys
                                // should be unique in the list.
                                position = ddlGoodsType.Items.IndexOf(ddlGoodsType.Items.FindByValue(currentCategoryID)) + index;
                            }
                        }

                        ddlGoodsType.Items.Insert(position, item);
                        index++;
                    }

                    // After a parent's children are added, the walk moves to the next queued
                    // parent, with the prefix saved for it.
                    if (queueParentId.Count > 0)
                    {
                        currentCategoryID = queueParentId.Dequeue();
                        parentString = queueParentString.Dequeue();
                    }
                    else
                    {
                        isBreak = false;
                    }
                }

                // A null control skips both filling and disposal.
                if (autoDispose)
                {
                    _DropDownTree.Dispose();
                }
            }
        }

        public void BindToDropDownList(DropDownList ddlGoodsType)
        {
            // A null parentID starts from the top level with nothing removed.
            BindToDropDownList(ddlGoodsType, "", null,true);
        }

        public void BindToDropDownList(DropDownList ddlGoodsType, string removeID)
        {
            BindToDropDownList(ddlGoodsType, removeID, null, true);
        }

        public void BindToDropDownList(DropDownList ddlGoodsType, string removeID, string parentID)
        {
            BindToDropDownList(ddlGoodsType, removeID, parentID, true);
        }

        /// <summary>
        /// Same walk as the DropDownList overload, on a ListBox.
        /// </summary>
        public void BindToDropDownList(ListBox ddlGoodsType, string removeID, string parentID, bool autoDispose)
        {
            if (ddlGoodsType != null)
            {
                ListItem item = null;
                string currentCategoryID = parentID;
                string text = string.Empty;
                string parentString = string.Empty;
                bool isBreak = true;
                Queue<string> queueParentId = new Queue<string>();
                Queue<string> queueParentString = new Queue<string>();
                int position = 0;

                while (isBreak)
                {
                    int index = 1;
                    var dic = _DropDownTree.GetChildCategory(currentCategoryID);
                    if (dic == null || dic.Count <= 0)
                    {
                        if (queueParentId.Count > 0)
                        {
                            currentCategoryID = queueParentId.Dequeue();
                            parentString = queueParentString.Dequeue();
                            continue;
                        }
                        break;
                    }
                    if (!string.IsNullOrEmpty(removeID) && dic.ContainsKey(removeID))
                    {
                        dic.Remove(removeID);
                    }
                    //从下级分类开始看是否是最后一级；
                    foreach (var category in dic)
                    {
                        //判断当前分类是否还有下一级。
                        if (_DropDownTree.GetChildCategory(category.Key) != null)//有下级分类；
                        {
                            //将下级分类加入队列；
                            text = GetPreFix((index == dic.Count), true, parentString);
                            item = new ListItem(text + category.Value, category.Key);
                            queueParentId.Enqueue(category.Key);
                            queueParentString.Enqueue(text);
                        }
                        else//无下级分类；
                        {
                            text = GetPreFix((index == dic.Count), false, parentString);
                            item = new ListItem(text + category.Value, category.Key);
                        }

                        // Insert positions follow the same rules as in the DropDownList overload.
                        if (ddlGoodsType.Items.Count != 0)
                        {
                            if (string.IsNullOrEmpty(currentCategoryID))
                            {
                                position = position + 1;
                            }
                            else
                            {
                                position = ddlGoodsType.Items.IndexOf(ddlGoodsType.Items.FindByValue(currentCategoryID)) + index;
                            }
                        }

                        ddlGoodsType.Items.Insert(position, item);
                        index++;
                    }

                    if (queueParentId.Count > 0)
                    {
                        currentCategoryID = queueParentId.Dequeue();
                        parentString = queueParentString.Dequeue();
                    }
                    else
                    {
                        isBreak = false;
                    }
                }

                // As in the DropDownList overload, a null ListBox is neither filled nor triggers
                // disposal.
                if (autoDispose)
                {
                    _DropDownTree.Dispose();
                }
            }
        }

        public void BindToDropDownList(ListBox ddlGoodsType)
        {
            BindToDropDownList(ddlGoodsType, "", null, true);
        }

        public void BindToDropDownList(ListBox ddlGoodsType, string removeID)
        {
            BindToDropDownList(ddlGoodsType, removeID, null, true);
        }

        public void BindToDropDownList(ListBox ddlGoodsType, string removeID, string parentID)
        {
            BindToDropDownList(ddlGoodsType, removeID, parentID, true);
        }
    }
}
